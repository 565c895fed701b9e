/*
 * Maps the us table to an entity with an int Id and string Name and Pass, and exposes QueryColumn
 * statics for building SQL sections against its columns.
 */
using System;
using System.Data;
using NSun;
using NBearLite;

namespace NSunV2Test
{
    [Serializable]
    public class UsEntity : BaseEntity
    {

        #region Column Name

        /// <summary>
        /// Static initializers run in textual order, so TABLENAME must stay above the columns; if
        /// it were moved below, it would still be null and __id would name ".id".
        /// </summary>
        private static String TABLENAME = "us";
        // static fields for creating select sql section
        public static QueryColumn __id = new QueryColumn(TABLENAME + ".id", DbType.Int32);
        public static QueryColumn __name = new QueryColumn(TABLENAME + ".name", DbType.String);
        public static QueryColumn __pass = new QueryColumn(TABLENAME + ".pass", DbType.String);

        private int _id;
        private string _name;
        private string _pass;

        [Increment]
        [Primary]
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Pass
        {
            set { _pass = value; }
            get { return _pass; }
        }
        #endregion
        public override string ___GetTableName()
        {
            return TABLENAME;
        }
    }
}
