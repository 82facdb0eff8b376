/*
 * Turns filter items into named parameter values and column predicates for SQL conditions.
 * CreateDictionaryInternal maps one filter to name/value pairs. CreateSqlFilter wraps those pairs
 * in a ColumnSqlCmdPredicate whose table name goes through the aliases. CreatePredicates runs this
 * over a filter list and hands each filter its list index, so every generated name carries its
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.Sql;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class FilterItemExtensions
    {
        private static Dictionary<string, object> CreateDictionaryInternal(IFilterItem filter, string paramBaseName)
        {
            Dictionary<string, object> dicResponse = new Dictionary<string, object>();
            object value;
            string key;

            // single value
            ISingleFilterItem singleFilter = filter as ISingleFilterItem;

            if (singleFilter != null)
            {
                // special case
                if (filter.Operator == FilterOperators.Contains)
                {
                    // Contains wraps the value for a like match, so "abc" becomes "%abc%"; a null
                    // value formats as an empty string and gives "%%".
                    value = string.Format("%{0}%", singleFilter.GetValue());
                }
                else
                {
                    // normal pass
                    value = singleFilter.GetValue();
                }

                if (value == null)
                {
                    // Null is replaced by DBNull.Value only for single values; collection elements
                    // are added exactly as they are.
                    value = DBNull.Value;
                }

                dicResponse.Add(paramBaseName, value);
            }
            // multiple values
            else if (filter is ICollectionFilterItem multiFilterItem)
            {
                List<object> values = multiFilterItem.GetValues();

                for (int i = 0; i < values.Count; i++)
                {
                    value = values[i];
                    key = string.Format("{0}{1}", paramBaseName, i);
                    dicResponse.Add(key, value);
                }
            }

            return dicResponse;
        }

        public static Dictionary<string, object> CreateDictionary(this IFilterItem self)
        {
            return CreateDictionaryInternal(self, self.Column.ColumnName);
        }

        public static Dictionary<string, object> CreateDictionary(this IFilterItem self, string paramBaseName)
        {
            return CreateDictionaryInternal(self, paramBaseName);
        }

        private static ColumnSqlCmdPredicate CreateSqlFilter(IList<NameAlias> aliases, IFilterItem filter, int pos, 
            Func<string, int, string> paramNameGenerator)
        {
            // The table name comes from the matching alias when there is one, while the parameter
            // name below is built from the original column name.
            ITableColumn column = filter.Column.Transform(aliases);
            ColumnSqlCmdPredicate response = new ColumnSqlCmdPredicate()
            {
                TableName = column.TableName,
                ColumnName = column.ColumnName,
                Operator = filter.Operator
            };
            string paramName;

            // do not generate pairs name/value if the filter is a null operator
            if (response.Operator != FilterOperators.IsNull && response.Operator != FilterOperators.IsNotNull)
            {
                // Example: column "Name" at position 2 with the default generator gives "@Name2",
                // and a Contains filter on "abc" then renders as "T.Name like @Name2 ".
                paramName = paramNameGenerator.Invoke(filter.Column.ColumnName, pos);
                Dictionary<string, object> pairs = CreateDictionaryInternal(filter, paramName);

                ISqlCmdParam param;

                foreach (KeyValuePair<string,object> pair in pairs)
                {
                    param = new SqlCmdParam(pair.Key, pair.Value);
                    response.Parameters.Add(param);
                }

                // A value that is still null here can only come from a one-element collection
                // filter, since single values were already swapped for DBNull.Value. The predicate
                // then drops its parameter and becomes is not null for Distinct, or is null for
                // any other operator.
                if (response.Parameters.Count == 1 && response.Parameters.First().Value == null)
                {
                    response.Parameters.Clear();
                    if (response.Operator == FilterOperators.Distinct)
                    {
                        response.Operator = FilterOperators.IsNotNull;
                    }
                    else
                    {
                        response.Operator = FilterOperators.IsNull;
                    }
                }
            }

            return response;
        }
        
        public static IList<ISqlCmdPredicate> CreatePredicates(this IList<IFilterItem> self, 
            IList<NameAlias> aliases, Func<string, int, string> paramNameGenerator)
        {
            IList<ISqlCmdPredicate> response = new List<ISqlCmdPredicate>();
            ColumnSqlCmdPredicate predicate;
            IFilterItem filter;

            // A null generator falls back to ParamNameGenerator, which is what
            // SqlCmdExtensions.CreateSqlCondition gets by passing null.
            Func<string, int, string> generator = paramNameGenerator ?? ParamNameGenerator;

            for (int i = 0; i < self.Count; i++)
            {
                filter = self[i];
                predicate = CreateSqlFilter(aliases, filter, i, generator);
                if (predicate != null)
                {
                    response.Add(predicate);
                }
            }
            return response;
        }

        public static string ParamNameGenerator(string colName, int colPosition)
        {
            return $"@{colName}{colPosition}";
        }
    }
}
