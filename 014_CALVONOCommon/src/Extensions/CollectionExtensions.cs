using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVONO.Common.Extensions
{
    /// <summary>
    /// Métodos de extensão para Listas, KeyValuePair e QueryString.
    /// </summary>
    public static class CollectionExtensions
    {

        #region KeyValuePair e QueryString

        /// <summary>
        /// Converte o 'key' e 'value' formatado para Enumerável de 'string'.
        /// <para>Key=Value</para>
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static IEnumerable<String> ToEnumerable(this KeyValuePair<String, String>[] self)
        {
            // Key and value go out as they are, with no URL encoding, and a null value gives
            // "Key=". Evaluation is deferred until the result is enumerated.
            return self.Select(r => String.Format("{0}={1}", r.Key, r.Value));
        }

        /// <summary>
        /// Monta valores de 'Key' e 'Value' para texto (string). Ex: Key=Value (quebra de linha)
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static String ToStringNewLines(this KeyValuePair<String, String>[] self)
        {
            IEnumerable<String> lista = self.ToEnumerable();
            // An empty array gives an empty string, and no trailing newline is added.
            return String.Join(Environment.NewLine, lista);
        }

        /// <summary>
        ///  Retorna QueryString. Tratamento dos valores e parâmetros de inicio por (&)
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static String GetQueryString(this KeyValuePair<String, String>[] self)
        {
            // Joining the pairs into the final query string, including the & separators, is left
            // to FormatarQueryString.
            return self
                .ToEnumerable()
                .ToArray()
                .FormatarQueryString();
        }

        #endregion

        #region Lista

        /// <summary>
        /// Método de extensão para Enumerable. Retorna true quando é uma lista null ou empty de registros.
        /// </summary>
        /// <typeparam name="T">Tipo genérico</typeparam>
        /// <param name="list">Lista de parâmetros genérico</param>
        /// <returns></returns>
        public static Boolean IsNullOrEmpty<T>(this IEnumerable<T> list)
        {
            // Any reads at most one element, so a lazy sequence is not fully enumerated here.
            return (list == null || (!list.Any()));
        }

        /// <summary>
        /// Método de extensão para Enumerable. Retorna true quando não é uma lista 'null' e possui registros.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static Boolean IsNotNullAndAny<T>(this IEnumerable<T> list)
        {
            return (list != null && list.Any());
        }

        /// <summary>
        /// Método de extensão para Enumerable. Retorna true quando não é uma lista 'null' e possui registros.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static Boolean IsNotNullAndAny<T>(this IEnumerable<T> list, Func<T, Boolean> predicate)
        {
            // A null list returns false without calling predicate; a non-null list with a null
            // predicate makes Any throw.
            return (list != null && list.Any(predicate));
        }

        #endregion
    }
}
