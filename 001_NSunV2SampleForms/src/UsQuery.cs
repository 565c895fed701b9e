/*
 * Gives typed access to the us table by passing a UsEntity to BaseQuery. It wraps the base's
 * generic select, top-N, paged, custom SQL and stored-procedure methods in overloads fixed to
 * UsEntity. Each wrapper forwards its arguments unchanged and returns the base result, so callers
 * need no type argument.
 */
using System;
using System.Collections.Generic;
using NBearLite;
using NSun;
using NSun.Common;

namespace NSunV2SampleForms //default namespace
{
	///<summary>
	///SelectQuery
	///</summary>
	[Serializable]
	public class UsQuery : BaseQuery
	{

		#region Constructors
		/// <summary>
		/// A single static UsEntity is shared by every UsQuery instance; it must be static because
		/// the arguments to base(...) cannot refer to instance fields.
		/// </summary>
		static UsEntity us = new UsEntity();


		public UsQuery()
			: base(us)
		{
		}
		#endregion


		/// <summary>
		/// The explicit &lt;UsEntity&gt; type argument selects the base generic method, so this
		/// wrapper does not call itself.
		/// </summary>
		public IList<UsEntity> SelectTopToList(SelectSqlSection select, int topcount)
		{
			return SelectTopToList<UsEntity>(select, topcount);
		}

		public IList<UsEntity> SelectTopToList(int topcount)
		{
			return SelectTopToList<UsEntity>(topcount);
		}

		public UsEntity SelectTopOne()
		{
			return SelectTopOne<UsEntity>();
		}

		public UsEntity SelectTopOne(SelectSqlSection select)
		{
			return SelectTopOne<UsEntity>(select);
		}

		public IList<UsEntity> CustomSqlToList(CustomSqlSection customsql)
		{
			return CustomSqlToList<UsEntity>(customsql);
		}

		public IList<UsEntity> CustomSqlToList(string sqlstring)
		{
			return CustomSqlToList<UsEntity>(sqlstring);
		}

		public UsEntity CustomSqlToEntity(CustomSqlSection customsql)
		{
			return CustomSqlToEntity<UsEntity>(customsql);
		}

		public UsEntity CustomSqlToEntity(string sqlstring)
		{
			return CustomSqlToEntity<UsEntity>(sqlstring);
		}

		public IList<UsEntity> StoredProcedureToList(StoredProcedureSection stored)
		{
			return StoredProcedureToList<UsEntity>(stored);

		}

		public IList<UsEntity> StoredProcedureToList(string spname)
		{
			return StoredProcedureToList<UsEntity>(spname);

		}

		public UsEntity StoredProcedureToEntity(StoredProcedureSection stored)
		{
			return StoredProcedureToEntity<UsEntity>(stored);

		}

		public UsEntity StoredProcedureToEntity(string spname)
		{
			return StoredProcedureToEntity<UsEntity>(spname);

		}

		public IList<UsEntity> SelectToIList()
		{
			return SelectToIList<UsEntity>();
		}

		public IList<UsEntity> SelectToIList(SelectSqlSection selectsql)
		{
			return SelectToIList<UsEntity>(selectsql);
		}

		public UsEntity SelectToEntity(object key)
		{
			return SelectToEntity<UsEntity>(key);
		}

		public UsEntity SelectToEntity(SelectSqlSection selectsql)
		{
			return SelectToEntity<UsEntity>(selectsql);
		}

		/// <summary>
		/// countpage is filled in by the base call, and pageSize and currentPage are passed on as
		/// given, with no range checks here.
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
