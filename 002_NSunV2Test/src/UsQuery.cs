/*
 * Typed wrapper around BaseQuery for UsEntity. Each method calls the generic base method of the
 * same name with UsEntity as the type argument, so callers get IList<UsEntity> or UsEntity without
 * casting. Every instance passes the same static UsEntity to the base constructor. Overloads
 * mirror the base ones: a SelectSqlSection, CustomSqlSection or StoredProcedureSection versus no
 * section, a raw SQL string or a procedure name.
 */
using System;
using System.Collections.Generic;
using NSun;
using NBearLite;

namespace NSunV2Test
{
    /// <summary>
    /// Query Class
    /// </summary>
    [Serializable]
    public class UsQuery : BaseQuery
    {
         /// <summary>
         /// Static, so it is created once when UsQuery is first used and shared by every instance.
         /// </summary>
         private static UsEntity us = new UsEntity();

        /// <summary>
        /// Hands the shared entity to BaseQuery before any of the wrappers below can run.
        /// </summary>
        public UsQuery() : base(us) { }
        // dynamic sql
        public IList<UsEntity> SelectTopToList(SelectSqlSection select, int topcount)
        {
            return base.SelectTopToList<UsEntity>(select, topcount);
        }
        public IList<UsEntity> SelectTopToList(int topcount)
        {
            return base.SelectTopToList<UsEntity>(topcount);
        }
        public UsEntity SelectTopOne()
        {
            return base.SelectTopOne<UsEntity>();
        }
        public UsEntity SelectTopOne(SelectSqlSection select)
        {
            return base.SelectTopOne<UsEntity>(select);
        }
        public IList<UsEntity> CustomSqlToList(CustomSqlSection customsql)
        {
            return base.CustomSqlToList<UsEntity>(customsql);
        }
        public IList<UsEntity> CustomSqlToList(string sqlstring)
        {
            return base.CustomSqlToList<UsEntity>(sqlstring);
        }
        public UsEntity CustomSqlToEntity(CustomSqlSection customsql)
        {
            return base.CustomSqlToEntity<UsEntity>(customsql);
        }
        public UsEntity CustomSqlToEntity(string sqlstring)
        {
            return base.CustomSqlToEntity<UsEntity>(sqlstring);
        }

        public IList<UsEntity> StoredProcedureToList(StoredProcedureSection stored)
        {
            return base.StoredProcedureToList<UsEntity>(stored);
        }
        public IList<UsEntity> StoredProcedureToList(string spname)
        {
            return base.StoredProcedureToList<UsEntity>(spname);
        }
        public UsEntity StoredProcedureToEntity(StoredProcedureSection stored)
        {
            return base.StoredProcedureToEntity<UsEntity>(stored);
        }
        public UsEntity StoredProcedureToEntity(string spname)
        {
            return base.StoredProcedureToEntity<UsEntity>(spname);
        }
        public IList<UsEntity> SelectToIList()
        {
            return base.SelectToIList<UsEntity>();
        }
        public IList<UsEntity> SelectToIList(SelectSqlSection selectsql)
        {
            return base.SelectToIList<UsEntity>(selectsql);
        }
        /// <summary>
        /// key is forwarded as object, so any key type accepted by the base SelectToEntity can be
        /// used; SelectCommand.GetEntity calls this.
        /// </summary>
        public UsEntity SelectToEntity(object key)
        {
            return base.SelectToEntity<UsEntity>(key);
        }
        public UsEntity SelectToEntity(SelectSqlSection selectsql)
        {
            return base.SelectToEntity<UsEntity>(selectsql);
        }

        /// <summary>
        /// countpage is an out value written by the base paging call; pageSize and currentPage pass
        /// through unchanged, with no range check here.
        /// </summary>
        public IList<UsEntity> SelectPageToList(int pageSize, int currentPage, out int countpage)
        {
            return base.SelectPageToList<UsEntity>(pageSize, currentPage, out countpage);
        }

        public IList<UsEntity> SelectPageToList(SelectSqlSection selectsql, int pageSize, int currentPage, out int countPage)
        {
            return base.SelectPageToList<UsEntity>(selectsql, pageSize, currentPage, out countPage);
        }
    }
}
