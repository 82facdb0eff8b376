/*
 * Renders the order, pagination and full select text for a query. CreateOrderList maps sort
 * options through the aliases and turns them into "table.column direction" strings, and CmdHelper
 * joins them. CreateCommand appends a where clause and an order by clause to the query text, then
 * inserts the pagination prefix near its start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.V2;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using CALVONO.Common.Data.Command.Sql;
using CALVONO.Common.Data.Command.Sql.Extensions;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class SelectHelper
    {
        /// <summary>
        /// Example: column Customer.Name with Desc gives "Customer.Name desc"; a direction with no
        /// mapping leaves a trailing space.
        /// </summary>
        public static string GetSqlTextOrder(this ITableColumn tableColumn, SortDirections sort)
        {
            string strSort = SqlHelper.GetSqlSortText(sort);
            return tableColumn.TableName + "." + tableColumn.ColumnName + " " + strSort;
        }

        /// <summary>
        /// Take is written before Skip, so Take 10 and Skip 20 give "first 10 skip 20 "; when
        /// neither is set the result is an empty string.
        /// </summary>
        public static string GetSqlTextPagination(this IPaginationOptions self)
        {
            StringBuilder strSql = new StringBuilder();
            
            if (self.Take.HasValue)
            {
                strSql.Append(string.Format("first {0} ", self.Take));
            }

            if (self.Skip.HasValue)
            {
                strSql.Append(string.Format("skip {0} ", self.Skip));
            }

            return strSql.ToString();
        }

        public static IList<string> CreateOrderList(IList<NameAlias> aliases, IList<CmdSortOption> sortOptions)
        {
            IList<string> orders = new List<string>();
            ITableColumn column;
            string strOrder;
            
            foreach (CmdSortOption sortOption in sortOptions)
            {
                column = sortOption.Column.Transform(aliases);
                if (column != null)
                {
                    strOrder = column.GetSqlTextOrder(sortOption.Order);
                    orders.Add(strOrder);
                }
            }

            return orders;
        }

        /// <summary>
        /// Filters must already be rendered SQL strings, and they always open a new where clause
        /// because existsPredicates is passed as false.
        /// </summary>
        public static string CreateCommand(this CommandQuery query, IList<string> filters, IList<string> orders, IPaginationOptions pagination)
        {
            StringBuilder strSql = new StringBuilder();
            string cmdConjunction;
            
            strSql.AppendLine(query.SqlText);
            if (filters != null && filters.Count > 0)
            {
                cmdConjunction = CmdHelper.CreateCondition(filters, false);
                strSql.AppendLine(cmdConjunction);
                strSql.AppendLine("");
            }
            
            if (orders != null && orders.Count > 0)
            {
                cmdConjunction = CmdHelper.CreateOrder(orders, true);
                strSql.AppendLine(cmdConjunction);
            }

            if (pagination != null)
            {
                string cmdPagination = pagination.GetSqlTextPagination();
                // Index 7 is just past a leading "select " of seven characters, so when SqlText
                // starts that way the prefix lands right after the keyword, for example "select
                // first 10 skip 20  ...".
                strSql.Insert(7, cmdPagination + " ");
            }
            
            return strSql.ToString();
        }

        /// <summary>
        /// Returns null, not an empty string, when no sort option produced an order item.
        /// </summary>
        public static string CreateSqlOrder(IList<NameAlias> aliases, IList<CmdSortOption> sortOptions, bool includeOrderBy)
        {
            string response = null;
            IList<string> orders = CreateOrderList(aliases, sortOptions);
            if (orders != null && orders.Count > 0)
            {
                response = CmdHelper.CreateOrder(orders, includeOrderBy);
            }

            return response;
        }
    }
}
