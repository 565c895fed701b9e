// Part of the replacement for the NSun library, written from its callers (see README):
// queries on an entity's table, custom SQL and stored procedures, each SQL text logged before it runs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using MySqlConnector;
using NBearLite;
using NSun.Common;

namespace NSun
{
    /// <summary>
    /// The forms that give a DataTable, a reader, a scalar or a count of rows.
    /// </summary>
    public interface ISearch
    {
        DataTable SelectToDataTable();
        DataTable SelectToDataTable(SelectSqlSection selectsql);
        DataTable SelectPageToDataTable(int pageSize, int currentPage, out int countPage);
        DataTable SelectPageToDataTable(SelectSqlSection selectsql, int pageSize, int currentPage, out int countPage);
        DataTable SelectTopToDataTable(int topcount);
        DataTable SelectTopToDataTable(SelectSqlSection selectsql, int topcount);
        IDataReader CustomSqlToDataReader(string sqlstring);
        IDataReader CustomSqlToDataReader(CustomSqlSection customsql);
        DataTable CustomSqlToDataTable(string sqlstring);
        DataTable CustomSqlToDataTable(CustomSqlSection customsql);
        object CustomSqlToScalar(string sqlstring);
        object CustomSqlToScalar(CustomSqlSection customsql);
        int CustomSqlToExecute(string sqlstring);
        int CustomSqlToExecute(CustomSqlSection customsql);
    }

    public class BaseQuery : ISearch
    {
        private readonly string table;
        private readonly string key;

        public event LogHandler OnLog;

        public BaseQuery(BaseEntity entity)
        {
            table = entity.___GetTableName();
            key = entity.Key.Name;
        }

        public CustomSqlSection GetCustomSqlSection(string sql)
        {
            return new CustomSqlSection(sql);
        }

        public IList<T> SelectToIList<T>() where T : BaseEntity, new()
        {
            return ToList<T>(Select(null, null));
        }

        public IList<T> SelectToIList<T>(SelectSqlSection selectsql) where T : BaseEntity, new()
        {
            return ToList<T>(Select(selectsql, null));
        }

        public T SelectToEntity<T>(object key) where T : BaseEntity, new()
        {
            return ToList<T>(Query(cmd =>
            {
                Db.Add(cmd, "k", key);
                return "SELECT * FROM " + table + " WHERE " + this.key + " = @k";
            }, Table)).FirstOrDefault();
        }

        public T SelectToEntity<T>(SelectSqlSection selectsql) where T : BaseEntity, new()
        {
            return SelectTopOne<T>(selectsql);
        }

        public IList<T> SelectTopToList<T>(int topcount) where T : BaseEntity, new()
        {
            return ToList<T>(Select(null, topcount));
        }

        public IList<T> SelectTopToList<T>(SelectSqlSection select, int topcount) where T : BaseEntity, new()
        {
            return ToList<T>(Select(select, topcount));
        }

        public T SelectTopOne<T>() where T : BaseEntity, new()
        {
            return SelectTopOne<T>(null);
        }

        public T SelectTopOne<T>(SelectSqlSection select) where T : BaseEntity, new()
        {
            return SelectTopToList<T>(select, 1).FirstOrDefault();
        }

        public IList<T> SelectPageToList<T>(int pageSize, int currentPage, out int countPage) where T : BaseEntity, new()
        {
            return ToList<T>(Page(null, pageSize, currentPage, out countPage));
        }

        public IList<T> SelectPageToList<T>(SelectSqlSection selectsql, int pageSize, int currentPage, out int countPage) where T : BaseEntity, new()
        {
            return ToList<T>(Page(selectsql, pageSize, currentPage, out countPage));
        }

        public IList<T> CustomSqlToList<T>(string sqlstring) where T : BaseEntity, new()
        {
            return CustomSqlToList<T>(new CustomSqlSection(sqlstring));
        }

        public IList<T> CustomSqlToList<T>(CustomSqlSection customsql) where T : BaseEntity, new()
        {
            return ToList<T>(((ISearch)this).CustomSqlToDataTable(customsql));
        }

        public T CustomSqlToEntity<T>(string sqlstring) where T : BaseEntity, new()
        {
            return CustomSqlToList<T>(sqlstring).FirstOrDefault();
        }

        public T CustomSqlToEntity<T>(CustomSqlSection customsql) where T : BaseEntity, new()
        {
            return CustomSqlToList<T>(customsql).FirstOrDefault();
        }

        public IList<T> StoredProcedureToList<T>(string spname) where T : BaseEntity, new()
        {
            return StoredProcedureToList<T>(new StoredProcedureSection(spname));
        }

        public IList<T> StoredProcedureToList<T>(StoredProcedureSection stored) where T : BaseEntity, new()
        {
            return ToList<T>(Query(cmd =>
            {
                cmd.CommandType = CommandType.StoredProcedure;
                Db.Add(cmd, stored.Parameters);
                return stored.Name;
            }, Table));
        }

        public T StoredProcedureToEntity<T>(string spname) where T : BaseEntity, new()
        {
            return StoredProcedureToList<T>(spname).FirstOrDefault();
        }

        public T StoredProcedureToEntity<T>(StoredProcedureSection stored) where T : BaseEntity, new()
        {
            return StoredProcedureToList<T>(stored).FirstOrDefault();
        }

        DataTable ISearch.SelectToDataTable()
        {
            return Select(null, null);
        }

        DataTable ISearch.SelectToDataTable(SelectSqlSection selectsql)
        {
            return Select(selectsql, null);
        }

        DataTable ISearch.SelectPageToDataTable(int pageSize, int currentPage, out int countPage)
        {
            return Page(null, pageSize, currentPage, out countPage);
        }

        DataTable ISearch.SelectPageToDataTable(SelectSqlSection selectsql, int pageSize, int currentPage, out int countPage)
        {
            return Page(selectsql, pageSize, currentPage, out countPage);
        }

        DataTable ISearch.SelectTopToDataTable(int topcount)
        {
            return Select(null, topcount);
        }

        DataTable ISearch.SelectTopToDataTable(SelectSqlSection selectsql, int topcount)
        {
            return Select(selectsql, topcount);
        }

        IDataReader ISearch.CustomSqlToDataReader(string sqlstring)
        {
            return ((ISearch)this).CustomSqlToDataReader(new CustomSqlSection(sqlstring));
        }

        /// <summary>
        /// The reader keeps its own connection open and closes it when it is disposed.
        /// </summary>
        IDataReader ISearch.CustomSqlToDataReader(CustomSqlSection customsql)
        {
            MySqlConnection conn = Db.Open();
            MySqlCommand cmd = conn.CreateCommand();
            Prepare(cmd, c => Custom(c, customsql));
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        DataTable ISearch.CustomSqlToDataTable(string sqlstring)
        {
            return ((ISearch)this).CustomSqlToDataTable(new CustomSqlSection(sqlstring));
        }

        DataTable ISearch.CustomSqlToDataTable(CustomSqlSection customsql)
        {
            return Query(cmd => Custom(cmd, customsql), Table);
        }

        object ISearch.CustomSqlToScalar(string sqlstring)
        {
            return ((ISearch)this).CustomSqlToScalar(new CustomSqlSection(sqlstring));
        }

        object ISearch.CustomSqlToScalar(CustomSqlSection customsql)
        {
            return Query(cmd => Custom(cmd, customsql), cmd => cmd.ExecuteScalar());
        }

        int ISearch.CustomSqlToExecute(string sqlstring)
        {
            return ((ISearch)this).CustomSqlToExecute(new CustomSqlSection(sqlstring));
        }

        int ISearch.CustomSqlToExecute(CustomSqlSection customsql)
        {
            return Query(cmd => Custom(cmd, customsql), cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// The rows that the section selects, in key order, at most limit of them.
        /// </summary>
        private DataTable Select(SelectSqlSection selectsql, int? limit, int offset = 0)
        {
            return Query(cmd =>
            {
                string sql = "SELECT * FROM " + table + Db.Where(cmd, selectsql?.Where) + " ORDER BY " + key;
                if (limit.HasValue)
                {
                    Db.Add(cmd, "limit", limit.Value);
                    Db.Add(cmd, "offset", offset);
                    sql += " LIMIT @limit OFFSET @offset";
                }
                return sql;
            }, Table);
        }

        /// <summary>
        /// Page currentPage (counted from 1) of the rows that the section selects; countPage is the number of pages.
        /// </summary>
        private DataTable Page(SelectSqlSection selectsql, int pageSize, int currentPage, out int countPage)
        {
            long rows = Convert.ToInt64(Query(cmd => "SELECT COUNT(*) FROM " + table + Db.Where(cmd, selectsql?.Where), cmd => cmd.ExecuteScalar()));
            countPage = (int)((rows + pageSize - 1) / pageSize);
            return Select(selectsql, pageSize, (currentPage - 1) * pageSize);
        }

        private static string Custom(MySqlCommand cmd, CustomSqlSection customsql)
        {
            Db.Add(cmd, customsql.Parameters);
            return customsql.Sql;
        }

        /// <summary>
        /// Writes the SQL text into the command and logs it before it runs.
        /// </summary>
        private void Prepare(MySqlCommand cmd, Func<MySqlCommand, string> sql)
        {
            cmd.CommandText = sql(cmd);
            OnLog?.Invoke(cmd.CommandText);
        }

        private R Query<R>(Func<MySqlCommand, string> sql, Func<MySqlCommand, R> read)
        {
            return Db.Run(null, cmd =>
            {
                Prepare(cmd, sql);
                return read(cmd);
            });
        }

        private static DataTable Table(MySqlCommand cmd)
        {
            DataTable table = new DataTable();
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }

        /// <summary>
        /// One entity a row, each column set into the property of that name.
        /// </summary>
        private static IList<T> ToList<T>(DataTable table) where T : BaseEntity, new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (DataColumn column in table.Columns)
                {
                    PropertyInfo p = typeof(T).GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (p != null && row[column] != DBNull.Value)
                    {
                        p.SetValue(item, Convert.ChangeType(row[column], p.PropertyType));
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}
