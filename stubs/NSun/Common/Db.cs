// Part of the replacement for the NSun library, written from its callers (see README):
// connections, commands and parameters on MariaDB through MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySqlConnector;
using NBearLite;

namespace NSun.Common
{
    internal static class Db
    {
        internal static string ConnectionString;

        internal static MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Runs on a new connection that is closed afterwards, or on the transaction's connection inside it.
        /// </summary>
        internal static R Run<R>(DbTransaction tran, Func<MySqlCommand, R> run)
        {
            Transaction own = (Transaction)tran;
            MySqlConnection conn = own == null ? Open() : own.Conn;
            try
            {
                using (MySqlCommand cmd = conn.CreateCommand())
                {
                    cmd.Transaction = own?.Inner;
                    return run(cmd);
                }
            }
            finally
            {
                if (own == null)
                {
                    conn.Dispose();
                }
            }
        }

        internal static void Add(MySqlCommand cmd, string name, object value, DbType? type = null)
        {
            MySqlParameter p = new MySqlParameter(name, value ?? DBNull.Value);
            if (type.HasValue)
            {
                p.DbType = type.Value;
            }
            cmd.Parameters.Add(p);
        }

        internal static void Add(MySqlCommand cmd, List<(string Name, DbType Type, object Value)> parameters)
        {
            foreach (var p in parameters)
            {
                Add(cmd, p.Name, p.Value, p.Type);
            }
        }

        /// <summary>
        /// " WHERE column op @w" with the condition's value as @w, or "" when there is no condition.
        /// </summary>
        internal static string Where(MySqlCommand cmd, WhereClip where)
        {
            if (where == null)
            {
                return "";
            }
            Add(cmd, "w", where.Value, where.Column.Type);
            return " WHERE " + where.Column.Name + " " + where.Operator + " @w";
        }
    }

    /// <summary>
    /// A transaction that owns its connection and closes it when disposed.
    /// </summary>
    internal sealed class Transaction : DbTransaction
    {
        internal readonly MySqlConnection Conn;
        internal readonly MySqlTransaction Inner;

        internal Transaction(MySqlConnection conn)
        {
            Conn = conn;
            Inner = conn.BeginTransaction();
        }

        protected override DbConnection DbConnection
        {
            get { return Conn; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
                Conn.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
