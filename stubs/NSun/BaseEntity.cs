// Part of the replacement for the NSun library, written from its callers (see README):
// an entity saves, updates and deletes rows of its table; its columns are its public properties.
using System;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using MySqlConnector;
using NBearLite;
using NSun.Common;

namespace NSun
{
    public abstract class BaseEntity
    {
        public abstract string ___GetTableName();

        internal PropertyInfo[] Columns
        {
            get { return GetType().GetProperties().Where(p => p.CanRead && p.CanWrite).ToArray(); }
        }

        internal PropertyInfo Key
        {
            get { return Columns.First(p => p.IsDefined(typeof(PrimaryAttribute))); }
        }

        public void Save()
        {
            SaveReturnIDEntity();
        }

        public int SaveReturnIDEntity()
        {
            return SaveReturnIDEntity(null);
        }

        /// <summary>
        /// Inserts the row, leaving an increment key to the database, and returns the new id.
        /// </summary>
        public int SaveReturnIDEntity(DbTransaction tran)
        {
            PropertyInfo[] columns = Columns.Where(p => !p.IsDefined(typeof(IncrementAttribute))).ToArray();
            return (int)Execute(tran, cmd =>
            {
                foreach (PropertyInfo p in columns)
                {
                    Db.Add(cmd, p.Name, p.GetValue(this));
                }
                return "INSERT INTO " + ___GetTableName() + " (" + string.Join(", ", columns.Select(p => p.Name))
                    + ") VALUES (" + string.Join(", ", columns.Select(p => "@" + p.Name)) + ")";
            });
        }

        /// <summary>
        /// Opens a connection and begins a transaction on it; disposing the transaction closes the connection.
        /// </summary>
        public DbTransaction GetDbTransaction()
        {
            return new Transaction(Db.Open());
        }

        /// <summary>
        /// Writes this entity's non-key values to the rows that the section selects.
        /// </summary>
        public void Update(UpdateSqlSection updatesql)
        {
            PropertyInfo key = Key;
            PropertyInfo[] columns = Columns.Where(p => p != key).ToArray();
            Execute(null, cmd =>
            {
                foreach (PropertyInfo p in columns)
                {
                    Db.Add(cmd, p.Name, p.GetValue(this));
                }
                return "UPDATE " + ___GetTableName() + " SET " + string.Join(", ", columns.Select(p => p.Name + " = @" + p.Name))
                    + Db.Where(cmd, updatesql.Where);
            });
        }

        public void Delete()
        {
            Delete(Key.GetValue(this), null);
        }

        public void Delete(DbTransaction tran)
        {
            Delete(Key.GetValue(this), tran);
        }

        public void Delete(object key)
        {
            Delete(key, null);
        }

        public void Delete(object key, DbTransaction tran)
        {
            Execute(tran, cmd =>
            {
                Db.Add(cmd, "k", key);
                return "DELETE FROM " + ___GetTableName() + " WHERE " + Key.Name + " = @k";
            });
        }

        /// <summary>
        /// Deletes every row whose key is in the array.
        /// </summary>
        public void Delete(object[] keys)
        {
            Execute(null, cmd =>
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    Db.Add(cmd, "k" + i, keys[i]);
                }
                return "DELETE FROM " + ___GetTableName() + " WHERE " + Key.Name + " IN ("
                    + string.Join(", ", keys.Select((k, i) => "@k" + i)) + ")";
            });
        }

        public void Delete(DeleteSqlSection delsql)
        {
            Execute(null, cmd => "DELETE FROM " + ___GetTableName() + Db.Where(cmd, delsql.Where));
        }

        /// <summary>
        /// Runs the SQL that sql writes into the command and returns the id that an insert made.
        /// </summary>
        private long Execute(DbTransaction tran, Func<MySqlCommand, string> sql)
        {
            return Db.Run(tran, cmd =>
            {
                cmd.CommandText = sql(cmd);
                cmd.ExecuteNonQuery();
                return cmd.LastInsertedId;
            });
        }
    }
}
