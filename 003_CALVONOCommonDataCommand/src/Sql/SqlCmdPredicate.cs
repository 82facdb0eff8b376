/*
 * Predicate types used to build where clauses: a column comparison rendered from table, column and
 * operator, and a free-text expression used word for word. Both inherit a parameter list that the
 * base constructor creates.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.Sql;

namespace CALVONO.Common.Data.Command.Sql
{
    public class ColumnSqlCmdPredicate : SqlCmdPredicate
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public FilterOperators Operator { get; set; }

        public ColumnSqlCmdPredicate()
        {
            
        }

        public ColumnSqlCmdPredicate(string table, string column, FilterOperators oper)
        {
            TableName = table;
            ColumnName = column;
            Operator = oper;
        }

        /// <summary>
        /// The base constructor runs before this one, so Parameters already exists when the
        /// parameter is added.
        /// </summary>
        public ColumnSqlCmdPredicate(string table, string column, FilterOperators oper, ISqlCmdParam cmdParam) : this(table, column, oper)
        {
            Parameters.Add(cmdParam);
        }

        public ColumnSqlCmdPredicate(string table, string column, FilterOperators oper, IEnumerable<ISqlCmdParam> cmdParams) : this(table, column, oper)
        {
            Parameters.AddRange(cmdParams);
        }
    }
    
    /// <summary>
    /// Expression is inserted exactly as given; if it starts with "and " or "or ",
    /// CmdHelper.CreateCondition adds no "and" of its own before it.
    /// </summary>
    public class TextSqlCmdPredicate : SqlCmdPredicate
    {
        public string Expression { get; set; }

        public TextSqlCmdPredicate()
        {
            
        }

        public TextSqlCmdPredicate(string expression)
        {
            Expression = expression;
        }

        public TextSqlCmdPredicate(string expression, ISqlCmdParam cmdParam) : this(expression)
        {
            Parameters.Add(cmdParam);
        }

        public TextSqlCmdPredicate(string expression, IEnumerable<ISqlCmdParam> cmdParams) : this(expression)
        {
            Parameters.AddRange(cmdParams);
        }
    }
    
    /// <summary>
    /// Parameters starts empty but has a public setter; the extension methods skip any predicate
    /// whose list has been set to null.
    /// </summary>
    public abstract class SqlCmdPredicate : ISqlCmdPredicate
    {
        public List<ISqlCmdParam> Parameters { get; set; }

        public SqlCmdPredicate()
        {
            Parameters = new List<ISqlCmdParam>();
        }
    }
}
