/*
 * Joins SQL fragments that are already rendered into clause text: filter predicates become a where
 * condition or an and-continued condition, and sort expressions become an order by list. Both
 * methods return an empty string for a null or empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class CmdHelper
    {
        /// <summary>
        /// True when the trimmed predicate starts with "and " or "or ", ignoring case, which means
        /// it brings its own connector.
        /// </summary>
        private static bool CheckOperator(string predicate)
        {
            string[] ops = new[] { "and ", "or " };
            string temp = predicate?.Trim();
            return ops.Any(r => temp.StartsWith(r, StringComparison.OrdinalIgnoreCase));
        }
        
        public static string CreateCondition(IList<string> filters, bool existsPredicates)
        {
            StringBuilder strSql = new StringBuilder();
            if (filters != null && filters.Count > 0)
            {
                // With no earlier predicates, a where keyword opens the clause; with earlier ones,
                // an "and" links to them unless the first filter already starts with and or or.
                // Example: ["a = @a0", "or b = @b1"] with existsPredicates false gives "where ", a
                // line break, then "  a = @a0  or b = @b1" and a final line break.
                if (!existsPredicates)
                {
                    strSql.AppendLine("where ");
                }
                else if (!CheckOperator(filters[0]))
                {
                    strSql.Append("  and ");
                }
                
                string tempFilter = null;
                foreach (string filter in filters)
                {
                    // Filters after the first get a joining "and" only when they lack a connector
                    // of their own.
                    if (tempFilter != null && !CheckOperator(filter))
                    {
                        strSql.AppendLine("  and ");
                    }

                    tempFilter = filter;
                    strSql.Append("  " + tempFilter);
                }
                
                strSql.AppendLine("");
            }
            return strSql.ToString();
        }

        public static string CreateOrder(IList<string> orders, bool includeOrderBy)
        {
            StringBuilder strSql = new StringBuilder();
            if (orders != null && orders.Count > 0)
            {
                string tempOrder = null;
                if (includeOrderBy)
                {                    
                    strSql.AppendLine("order by ");
                }
                
                foreach (string order in orders)
                {
                    // Items after the first are preceded by a comma and a line break, and there is
                    // no trailing separator.
                    if (tempOrder != null)
                    {
                        strSql.AppendLine(", ");
                    }

                    tempOrder = order;
                    strSql.Append("  " + tempOrder);
                }
            }
            return strSql.ToString();
        }
    }
}
