/*
 * Maps the us table to an entity with an Id marked [Increment] and [Primary] plus Name and Pass
 * strings. It also publishes QueryColumn fields for building SQL sections against those columns.
 */
using System;
using System.Data;
using NBearLite;
using NSun;
using NSun.Common;

namespace NSunV2SampleForms //default namespace
{
	/// <summary>
	/// Entity
	/// </summary>
	[Serializable]
	public class UsEntity : BaseEntity
	{
		#region GlobalVars
		private int _id;
		private string _name;
		private string _pass;
		#endregion

		#region Public Properties
		[Increment]
		[Primary]
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		public string Pass
		{
			get
			{
				return _pass;
			}
			set
			{
				_pass = value;
			}
		}

		#endregion



		#region Public Method

		/// <summary>
		/// Gives BaseEntity the same table name that prefixes the QueryColumn fields.
		/// </summary>
		public override string ___GetTableName()
		{
			return TABLENAME;
		}

		#endregion

		#region Table Information

		/// <summary>
		/// Declared above the QueryColumn fields because static initializers run in text order;
		/// below them, TABLENAME would still be null while they are built.
		/// </summary>
		private static string TABLENAME = "us";
		/// <summary>
		/// table column information
		/// </summary>
		public static QueryColumn __id = new QueryColumn(TABLENAME + ".id", DbType.Int32);
		public static QueryColumn __name = new QueryColumn(TABLENAME + ".name", DbType.String);
		public static QueryColumn __pass = new QueryColumn(TABLENAME + ".pass", DbType.String);
		#endregion
	}
}
