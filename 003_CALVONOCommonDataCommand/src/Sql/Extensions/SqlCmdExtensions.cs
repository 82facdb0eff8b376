/*
 * Builds a SqlCmd holding condition text and its parameters, either from predicates or from filter
 * items that are first turned into predicates with the default parameter names.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.Sql;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class SqlCmdExtensions
    {
        private static SqlCmd CreateSqlConditionInternal(IList<ISqlCmdPredicate> predicates, bool existsPredicates)
        {
            // Null is returned when no predicate renders to text, so callers must check for it.
            // Otherwise parameters are gathered from every predicate in list order, and predicates
            // whose parameter list is null are skipped.
            SqlCmd response = null;
            IList<string> predicateList = predicates.CreateFilterList();

            if (predicateList != null && predicateList.Count > 0)
            {
                response = new SqlCmd();
                response.SqlText = CmdHelper.CreateCondition(predicateList, existsPredicates);
                foreach (ISqlCmdPredicate predicate in predicates)
                {
                    if (predicate.Parameters != null)
                        response.Parameters.AddRange(predicate.Parameters);
                }
            }

            return response;
        }

        public static SqlCmd CreateSqlCondition(this IList<ISqlCmdPredicate> self, bool existsPredicates)
        {
            return CreateSqlConditionInternal(self, existsPredicates);
        }

        public static SqlCmd CreateSqlCondition(this IList<IFilterItem> self, IList<NameAlias> aliases, 
            bool existsPredicates)
        {
            // Passing null selects FilterItemExtensions.ParamNameGenerator, which gives names such
            // as "@Id0".
            IList<ISqlCmdPredicate> predicates = self.CreatePredicates(aliases, null);
            return CreateSqlConditionInternal(predicates, existsPredicates);
        }
    }
}
