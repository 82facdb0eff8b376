/*
 * Converts filter items into SqlCmdParam lists through CreateDictionary, using the column name
 * itself as the parameter name, with no prefix and no position.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class SqlCmdParamExtensions
    {
        /// <summary>
        /// A single-value filter on column Id gives one param named "Id"; a collection filter gives
        /// "Id0", "Id1" and so on; a null single value becomes DBNull.Value.
        /// </summary>
        private static List<SqlCmdParam> CreateParamsInternal(IFilterItem filter)
        {
            List<SqlCmdParam> response = new List<SqlCmdParam>();
            SqlCmdParam paramInstance;

            foreach (KeyValuePair<string,object> pair in filter.CreateDictionary())
            {
                paramInstance = new SqlCmdParam()
                {
                    Name = pair.Key,
                    Value = pair.Value
                };
                response.Add(paramInstance);
            }
            
            return response;
        }

        public static List<SqlCmdParam> ConvertToParams(IFilterItem filter)
        {
            return CreateParamsInternal(filter);
        }

        /// <summary>
        /// Params are appended in filter order, and filters that yield no pairs add nothing.
        /// </summary>
        public static List<SqlCmdParam> ConvertToParams(IList<IFilterItem> filters)
        {
            List<SqlCmdParam> response = new List<SqlCmdParam>();
            List<SqlCmdParam> paramsList;
            
            foreach (IFilterItem filter in filters)
            {
                paramsList = CreateParamsInternal(filter);
                if (paramsList.Count > 0)
                {
                    response.AddRange(paramsList);
                }
            }
            
            return response;
        }

    }
}
