/*
 * Forwards each query helper to one UsQuery instance and returns rows as a DataTable, a list or a
 * single UsEntity, in plain, paged, top-N, custom SQL and scalar forms. The DataTable, reader,
 * scalar and execute calls cast uq to ISearch, while the typed list and entity calls use UsQuery's
 * own overloads. Most helpers come in pairs, one taking a built SelectSqlSection or
 * CustomSqlSection and the other taking nothing or a raw SQL string.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using NBearLite;
using NSun;
using System.Data;

namespace NSunV2SampleForms
{
	/// <summary>
	/// 查寻命令
	/// </summary>
	public class SelectCommand
	{
		/// <summary>
		/// Query object shared by all the helpers, created once for each SelectCommand.
		/// </summary>
		UsQuery uq = new UsQuery();
		private DataTable GetTable()
		{
			return ((ISearch)uq).SelectToDataTable();
		}
		private DataTable GetTable(SelectSqlSection sql)
		{
			return ((ISearch)uq).SelectToDataTable(sql);
		}
		private IList<UsEntity> GetList()
		{
			return uq.SelectToIList();
		}
		private IList<UsEntity> GetList(SelectSqlSection sql)
		{
			return uq.SelectToIList(sql);
		}

		/// <summary>
		/// cp receives the countpage out value from UsQuery.SelectPageToList, and pagesize and
		/// currentpage are passed through unchanged.
		/// </summary>
		private IList<UsEntity> GetPageList(int pagesize, int currentpage, out int cp)
		{
			return uq.SelectPageToList(pagesize, currentpage, out cp);
		}
		private IList<UsEntity> GetPageList(SelectSqlSection sql, int pagesize, int currentpage, out int cp)
		{
			return uq.SelectPageToList(sql, pagesize, currentpage, out cp);
		}
		private DataTable GetPageDataTable(int pagesize, int currentpage, out int cp)
		{
			return ((ISearch)uq).SelectPageToDataTable(pagesize, currentpage, out cp);
		}
		private DataTable GetPageDataTable(SelectSqlSection sql, int pagesize, int currentpage, out int cp)
		{
			return ((ISearch)uq).SelectPageToDataTable(sql, pagesize, currentpage, out cp);
		}
		private UsEntity GetTopOne()
		{
			return uq.SelectTopOne();
		}
		private UsEntity GetTopOne(SelectSqlSection sql)
		{
			return uq.SelectTopOne(sql);
		}
		private DataTable GetTopN(SelectSqlSection sql, int count)
		{
			return ((ISearch)uq).SelectTopToDataTable(sql, count);
		}
		private DataTable GetTopN(int count)
		{
			return ((ISearch)uq).SelectTopToDataTable(count);
		}
		private IList<UsEntity> GetTopNList(SelectSqlSection sql, int count)
		{
			return uq.SelectTopToList(sql, count);
		}
		private IList<UsEntity> GetTopNList(int count)
		{
			return uq.SelectTopToList(count);
		}
		private UsEntity GetEntity(object key)
		{
			return uq.SelectToEntity(key);
		}
		private UsEntity GetEntity(SelectSqlSection sql)
		{
			return uq.SelectToEntity(sql);
		}
		/// <summary>
		/// The returned IDataReader is IDisposable, so the caller should dispose it after reading.
		/// </summary>
		private IDataReader GetCustom(CustomSqlSection cus)
		{
			return ((ISearch)uq).CustomSqlToDataReader(cus);
		}
		private IDataReader GetCustom(string cus)
		{
			return ((ISearch)uq).CustomSqlToDataReader(cus);
		}
		private DataTable GetCustomDataTable(CustomSqlSection cus)
		{
			return ((ISearch)uq).CustomSqlToDataTable(cus);
		}
		private DataTable GetCustomDataTable(string cus)
		{
			return ((ISearch)uq).CustomSqlToDataTable(cus);
		}
		private IList<UsEntity> GetCustomIList(CustomSqlSection cus)
		{
			return uq.CustomSqlToList(cus);
		}
		private IList<UsEntity> GetCustomIList(string cus)
		{
			return uq.CustomSqlToList(cus);
		}
		private UsEntity GetCustomEntity(CustomSqlSection cus)
		{
			return uq.CustomSqlToEntity(cus);
		}
		private UsEntity GetCustomEntity(string cus)
		{
			return uq.CustomSqlToEntity(cus);
		}
		/// <summary>
		/// Returns the custom SQL's scalar as an untyped Object for the caller to cast.
		/// </summary>
		private Object GetCustomObject(CustomSqlSection cus)
		{
			return ((ISearch)uq).CustomSqlToScalar(cus);
		}
		private Object GetCustomObject(string cus)
		{
			return ((ISearch)uq).CustomSqlToScalar(cus);
		}
		/// <summary>
		/// Despite the Get prefix, this runs the SQL through CustomSqlToExecute and returns its int
		/// result rather than rows.
		/// </summary>
		private int GetCustomint(CustomSqlSection cus)
		{
			return ((ISearch)uq).CustomSqlToExecute(cus);
		}
		private int GetCustomint(string cus)
		{
			return ((ISearch)uq).CustomSqlToExecute(cus);
		}


	}
}
