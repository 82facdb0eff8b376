/*
 * Maps filter operators and sort directions to SQL keywords. An enum value with no case maps to an
 * empty string, which leaves the operator or direction out of the generated text.
 */
using Consumer.Abstractions.Data.Filters;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class SqlHelper
    {
        public static string GetSqlOperator(FilterOperators filter)
        {
            string strOperator = "";

            switch (filter)
            {
                case FilterOperators.EqualsValue:
                    strOperator = "=";
                    break;
                case FilterOperators.Distinct:
                    strOperator = "<>";
                    break;
                // Contains becomes like; FilterItemExtensions supplies the surrounding percent
                // signs inside the parameter value.
                case FilterOperators.Contains:
                    strOperator = "like";
                    break;
                case FilterOperators.LesserThan:
                    strOperator = "<";
                    break;
                case FilterOperators.LesserThanEqualsTo:
                    strOperator = "<=";
                    break;
                case FilterOperators.GreaterThan:
                    strOperator = ">";
                    break;
                case FilterOperators.GreaterThanEqualsTo:
                    strOperator = ">=";
                    break;
                case FilterOperators.In:
                    strOperator = "in";
                    break;
                // The null tests map to the whole phrase, because GetSqlTextFilter writes no
                // operand after them.
                case FilterOperators.IsNull:
                    strOperator = "is null";
                    break;
                case FilterOperators.IsNotNull:
                    strOperator = "is not null";
                    break;
            }
            
            return strOperator;
        }

        public static string GetSqlSortText(SortDirections sort)
        {
            string strSort = "";
            
            switch (sort)
            {
                case SortDirections.Asc:
                    strSort = "asc";
                    break;
                
                case SortDirections.Desc:
                    strSort = "desc";
                    break;
            }
            
            return strSort;            
        }
    }
}
