/*
 * Thin facade over one UsQuery that exposes every kind of read: whole table, filtered by a
 * SelectSqlSection, paged, top-N, by key, and through raw or parameterized custom SQL. Methods
 * that return typed UsEntity results call UsQuery's own wrappers. DataTable, IDataReader, scalar
 * and execute-count results are reached by casting the query to ISearch. Overloads come in pairs,
 * either with and without a SelectSqlSection, or with a CustomSqlSection versus a raw SQL string,
 * and each one passes its arguments through unchanged.
 */
using System.Collections.Generic;
using NBearLite;
using NSun;
using System.Data;

namespace NSunV2Test
{
    public class SelectCommand
    {
        /// <summary>
        /// One query object per SelectCommand, created with the instance and reused by every call.
        /// </summary>
        private UsQuery uq = new UsQuery();

        public DataTable GetTable() {
            return ((ISearch)uq).SelectToDataTable();
        }
        public DataTable GetTable(SelectSqlSection sql)
        {
            return ((ISearch)uq).SelectToDataTable(sql);
        }
        public IList<UsEntity> GetList() {
            return uq.SelectToIList();
        }
        public IList<UsEntity> GetList(SelectSqlSection sql)
        {
            return uq.SelectToIList(sql);
        }
        /// <summary>
        /// cp receives the out value that UsQuery.SelectPageToList writes to its countpage
        /// parameter; pagesize and currentpage are forwarded in that order.
        /// </summary>
        public IList<UsEntity> GetPageList(int pagesize, int currentpage, out int cp)
        {
            return uq.SelectPageToList(pagesize, currentpage, out cp);
        }
        public IList<UsEntity> GetPageList(SelectSqlSection sql, int pagesize, int currentpage, out int cp)
        {
            return uq.SelectPageToList(sql, pagesize, currentpage, out cp);
        }
        public DataTable GetPageDataTable(int pagesize, int currentpage, out int cp)
        {
            return ((ISearch)uq).SelectPageToDataTable(pagesize, currentpage, out cp);
        }
        public DataTable GetPageDataTable(SelectSqlSection sql, int pagesize, int currentpage, out int cp)
        {
            return ((ISearch)uq).SelectPageToDataTable(sql, pagesize, currentpage, out cp);
        }
        public UsEntity GetTopOne() {
           return uq.SelectTopOne();
        }
        public UsEntity GetTopOne(SelectSqlSection sql)
        {
            return uq.SelectTopOne(sql);
        }
        public DataTable GetTopN(SelectSqlSection sql,int count) {
            return ((ISearch)uq).SelectTopToDataTable(sql,count);
        }
        public DataTable GetTopN( int count)
        {
            return ((ISearch)uq).SelectTopToDataTable(count);
        }
        public IList<UsEntity> GetTopNList(SelectSqlSection sql, int count)
        {
            return uq.SelectTopToList(sql, count);
        }
        public IList<UsEntity> GetTopNList(int count)
        {
            return uq.SelectTopToList(count);
        }
        public UsEntity GetEntity(object key) {
            return uq.SelectToEntity(key);
        }
        public UsEntity GetEntity( SelectSqlSection sql) {
            return uq.SelectToEntity(sql);
        }
        /// <summary>
        /// The caller receives the reader and is responsible for disposing it;
        /// Program.QueryWrite(IDataReader) does so in a using block.
        /// </summary>
        public IDataReader GetCustom(CustomSqlSection cus)
        {
            return ((ISearch)uq).CustomSqlToDataReader(cus);
        }

        public IDataReader GetCustom(string cus)
        {
            return ((ISearch)uq).CustomSqlToDataReader(cus);
        }
        public DataTable GetCustomDataTable(CustomSqlSection cus)
        {
            return ((ISearch)uq).CustomSqlToDataTable(cus);
        }

        public DataTable GetCustomDataTable(string cus)
        {
            return ((ISearch)uq).CustomSqlToDataTable(cus);
        }
        public IList<UsEntity> GetCustomIList(CustomSqlSection cus)
        {
            return uq.CustomSqlToList(cus);
        }
        public IList<UsEntity> GetCustomIList(string cus)
        {
            return uq.CustomSqlToList(cus);
        }
        public UsEntity GetCustomEntity(CustomSqlSection cus) {
         return   uq.CustomSqlToEntity(cus);
        }
        public UsEntity GetCustomEntity(string cus)
        {
            return uq.CustomSqlToEntity(cus);
        }
        /// <summary>
        /// The scalar comes back typed as object, so the caller has to cast it to the column's
        /// type.
        /// </summary>
        public object GetCustomObject(CustomSqlSection cus) {
             return ((ISearch)uq).CustomSqlToScalar(cus);
        }
        public object GetCustomObject(string cus)
        {
            return ((ISearch)uq).CustomSqlToScalar(cus);
        }
        /// <summary>
        /// Runs the SQL through CustomSqlToExecute and returns the int it yields.
        /// </summary>
        public int GetCustomint(CustomSqlSection cus) {
            return ((ISearch)uq).CustomSqlToExecute(cus);
        }
        public int GetCustomint(string cus)
        {
            return ((ISearch)uq).CustomSqlToExecute(cus);
        }
    }
}
