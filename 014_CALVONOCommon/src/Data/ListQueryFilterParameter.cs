using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Text;

namespace CALVONO.Common.Data
{
    public class ListQueryFilterParameter
    {
        /// <summary>
        /// Retorna o filtro de comparacao de campo do tipo igual.
        /// </summary>
        /// <param name="tableAlias">Alias da tabela a ser gerado o filtro. Ex: select Codigo from Transportadora "a".</param>
        /// <param name="fieldName">Nome do campo a ser realizar a consulta. Ex: Codigo.</param>
        /// <param name="values">Lista de valores.</param>
        public static FilterParameterResult<TValue> GenerateFilterParameter<TValue>(string tableAlias, string fieldName, IList<TValue> values)
        {
            FilterParameterResult<TValue> filterResult = new FilterParameterResult<TValue>();

            // With no values Sql stays null and no parameters are added, so callers must check
            // before appending.
            if (values.Count == 0) return filterResult;

            string alias = tableAlias + "." + fieldName;

            string parameterName = "";
            string filterExpression = "";
            StringBuilder sb = new StringBuilder();

            sb.Append("( ");

            for (int i = 0; i < values.Count; i++)
            {
                // Names are fieldName plus index, e.g. @Codigo0, @Codigo1; two filters on the same
                // field in one command would clash.
                parameterName = String.Format("@{0}{1}", fieldName, i);
                // Alias and field name are concatenated into the SQL text and not parameterized;
                // only values go through parameters.
                filterExpression = alias + " = " + parameterName;
                if (i > 0)
                {
                    sb.Append(" or ");
                }

                sb.Append(filterExpression);

                filterResult.AddParameter(parameterName, values[i]);
            }
            sb.Append(" )");

            filterResult.Sql = sb.ToString();

            return filterResult;
        }

        /// <summary>
        /// Retorna o filtro de comparacao de campo do tipo in.
        /// </summary>
        /// <param name="tableAlias">Alias da tabela a ser gerado o filtro. Ex: select Codigo from Transportadora "a".</param>
        /// <param name="fieldName">Nome do campo a ser realizar a consulta. Ex: Codigo.</param>
        /// <param name="values">Lista de valores.</param>
        public static FilterParameterResult<TValue> GenerateInFilterParameter<TValue>(string tableAlias, string fieldName, IList<TValue> values)
        {
            FilterParameterResult<TValue> filterResult = new FilterParameterResult<TValue>();

            string parameterName = "";

            if (values.Count <= 0) return filterResult;

            StringBuilder parameters = new StringBuilder();
            for (int i = 0; i < values.Count; i++)
            {
                parameterName = String.Format("@{0}{1}", fieldName, i);

                if (i > 0)
                {
                    parameters.Append(", ");
                }
                parameters.Append(parameterName);

                filterResult.AddParameter(parameterName, values[i]);
            }

            // Example: alias "a", field "Codigo", two values gives "a.Codigo in (@Codigo0,
            // @Codigo1)".
            filterResult.Sql = tableAlias + "." + fieldName + " in (" + parameters.ToString() + ")";

            return filterResult;
        }
    }

    /// <summary>
    /// Representa o objeto que representa o resultado do filtro fixo de listas.
    /// </summary>
    public class FilterParameterResult<TValue>
    {
        /// <summary>
        /// Sql para comparar as listas.
        /// </summary>
        public string Sql { get; internal set; }

        /// <summary>
        /// Parametros do filtro populado pela variavel SQL.
        /// </summary>
        public List<KeyValuePair<string, TValue>> Parameters { get; set; }

        public FilterParameterResult()
        {
            Parameters = new List<KeyValuePair<string, TValue>>();
        }

        /// <summary>
        /// Adiciona um parametro na colecao de parametros.
        /// </summary>
        public void AddParameter(string name, TValue value)
        {
            KeyValuePair<string, TValue> keyValuePair = new KeyValuePair<string, TValue>(name, value);

            Parameters.Add(keyValuePair);
        }
    }
}
