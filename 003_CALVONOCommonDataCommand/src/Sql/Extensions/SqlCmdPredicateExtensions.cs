/*
 * Renders predicates as SQL condition text and gathers their parameters. GetSqlTextFilter writes a
 * column predicate as table.column, the operator and its parameter names. CreateFilterList applies
 * that to column predicates and takes text predicates word for word. CreateParameters flattens the
 * parameters of every predicate in the same list order.
 */
using System.Collections.Generic;
using System.Text;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.Sql;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class SqlCmdPredicateExtensions
    {
        public static string GetSqlTextFilter(this ColumnSqlCmdPredicate self)
        {
            StringBuilder strSql = new StringBuilder();
            string tempParamName = null;
            string strOperator = SqlHelper.GetSqlOperator(self.Operator);
            strSql.Append(self.TableName + "." + self.ColumnName + " " + strOperator + " ");

            // The null tests need no operand, so the text ends after the operator, as in "T.Col is
            // null ".
            if (self.Operator == FilterOperators.IsNull || self.Operator == FilterOperators.IsNotNull)
            {
                return strSql.ToString();
            }

            // In wraps the names in parentheses: params "@Id00" and "@Id01" give "T.Id in ( @Id00,
            // @Id01) ". Other operators list the names separated by commas, without parentheses.
            if (self.Operator == FilterOperators.In)
            {
                strSql.Append("( ");
            }

            foreach (ISqlCmdParam param in self.Parameters)
            {
                if (tempParamName != null)
                {
                    strSql.Append(", ");                    
                }
                
                tempParamName = param.Name;
                strSql.Append(tempParamName);
            }

            if (self.Operator == FilterOperators.In)
            {
                strSql.Append(") ");
            }
            
            return strSql.ToString();
        }

        public static IList<string> CreateFilterList(this IList<ISqlCmdPredicate> predicates)
        {
            IList<string> response = new List<string>();
            string filterPredicate;
            
            foreach (ISqlCmdPredicate predicate in predicates)
            {
                filterPredicate = null;
                
                // Any other predicate type, and any text predicate whose Expression is null, is
                // left out of the list.
                if (predicate is ColumnSqlCmdPredicate columnPredicate)
                {
                    filterPredicate = columnPredicate.GetSqlTextFilter();
                }
                else if (predicate is TextSqlCmdPredicate textPredicate)
                {
                    filterPredicate = textPredicate.Expression;
                }
                
                if (filterPredicate != null)
                {
                    response.Add(filterPredicate);
                }
            }
            
            return response;
        }

        public static IList<ISqlCmdParam> CreateParameters(this IList<ISqlCmdPredicate> predicates)
        {
            List<ISqlCmdParam> parameters = new List<ISqlCmdParam>();
            foreach (ISqlCmdPredicate predicate in predicates)
            {
                // Predicates whose Parameters list is null are skipped.
                if (predicate.Parameters != null)
                {
                    parameters.AddRange(predicate.Parameters);
                }
            }
            return parameters;
        }
    }
}
