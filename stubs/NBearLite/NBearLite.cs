// Replacement for the NBearLite library, written from its callers in this program (see README):
// plain data that names columns, conditions, sections and parameters; NSun turns it into SQL.
using System.Collections.Generic;
using System.Data;

namespace NBearLite
{
    /// <summary>
    /// A column of an entity's table, named as "table.column".
    /// </summary>
    public class QueryColumn
    {
        internal readonly string Name;
        internal readonly DbType Type;

        public QueryColumn(string name, DbType type)
        {
            Name = name;
            Type = type;
        }

        public static WhereClip operator ==(QueryColumn column, object value)
        {
            return new WhereClip(column, "=", value);
        }

        public static WhereClip operator !=(QueryColumn column, object value)
        {
            return new WhereClip(column, "<>", value);
        }
    }

    /// <summary>
    /// A condition on one column; its value goes to the database as a parameter of the column's type.
    /// </summary>
    public class WhereClip
    {
        internal readonly QueryColumn Column;
        internal readonly string Operator;
        internal readonly object Value;

        internal WhereClip(QueryColumn column, string op, object value)
        {
            Column = column;
            Operator = op;
            Value = value;
        }
    }

    public class SelectSqlSection
    {
        internal readonly WhereClip Where;

        public SelectSqlSection(WhereClip where)
        {
            Where = where;
        }
    }

    public class UpdateSqlSection
    {
        internal readonly WhereClip Where;

        public UpdateSqlSection(WhereClip where)
        {
            Where = where;
        }
    }

    public class DeleteSqlSection
    {
        internal readonly WhereClip Where;

        public DeleteSqlSection(WhereClip where)
        {
            Where = where;
        }
    }

    /// <summary>
    /// A SQL text with the input parameters that its @names stand for.
    /// </summary>
    public class CustomSqlSection
    {
        internal readonly string Sql;
        internal readonly List<(string Name, DbType Type, object Value)> Parameters = new List<(string, DbType, object)>();

        internal CustomSqlSection(string sql)
        {
            Sql = sql;
        }

        public void AddInputParameter(string name, DbType type, object value)
        {
            Parameters.Add((name, type, value));
        }
    }

    /// <summary>
    /// A stored procedure's name with its input parameters.
    /// </summary>
    public class StoredProcedureSection
    {
        internal readonly string Name;
        internal readonly List<(string Name, DbType Type, object Value)> Parameters = new List<(string, DbType, object)>();

        public StoredProcedureSection(string name)
        {
            Name = name;
        }

        public void AddInputParameter(string name, DbType type, object value)
        {
            Parameters.Add((name, type, value));
        }
    }
}
