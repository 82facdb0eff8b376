using System;
using System.Linq;
using System.Text;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    public static class StringExtensions
    {

        /// <summary>
        /// Takes the first tamanho characters. A negative tamanho throws in Substring.
        /// </summary>
        public static string LadoEsquerdo(this string valor, int tamanho)
        {
            var result = valor;

            if (valor == null)
                return null;

            if (tamanho < valor.Length)
                result = valor.Substring(0, tamanho);

            return result;
        }

        /// <summary>
        /// Remove quebras de linha separando as linhas com a string informada
        /// </summary>
        /// <param name="valor"></param>
        /// <param name="substituirQuebraPor"></param>
        /// <returns></returns>
        public static string RemoverQuebraLinha(this string valor, string substituirQuebraPor = " ")
        {
            if (string.IsNullOrEmpty(valor))
            {
                return valor;
            }

            var sb = new StringBuilder();
            // Empty lines are dropped, so blank lines do not make repeated separators. A bare "\r"
            // is not treated as a line break.
            var linhas = valor.Split(
                new[] {
                    "\r\n",
                    "\n" },
                StringSplitOptions.RemoveEmptyEntries);
            foreach (var linha in linhas)
            {
                if (sb.Length > 0)
                {
                    // A null separator falls back to a space.
                    sb.Append(substituirQuebraPor ?? " ");
                }

                sb.Append(linha);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Retorna apenas os numeros de uma string
        /// </summary>
        /// <param name="valor">String que deve ser tratada</param>
        /// <returns>String com apenas os números</returns>
        public static string RetornarApenasNumeros(this string valor)
        {
            // Char.IsDigit also accepts non-ASCII Unicode digits, so the result is not always 0-9.
            return valor == null ? valor : new string(valor.Where(Char.IsDigit).ToArray());
        }

        /// <summary>
        /// Trucar a demanda de caracteres da string 
        /// </summary>
        /// <param name="value">String que deve ser tratada</param>
        /// <param name="maxLength">Quantidade máxima de caracteres</param>
        /// <returns>Retorna a string truncada para atender a quantidade de caracteres. </returns>
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            // A negative maxLength throws in Substring.
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// Retorna um resultado igualdade com string
        /// </summary>
        /// <param name="self"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool In(this string self, params string[] list)
        {
            var value = false;
            for (int i = 0; i < list.Length; i++)
            {
                // The comparison is ordinal and case-sensitive. A null self throws, and a null
                // list entry does not match.
                if (self.Equals(list[i]))
                {
                    value = true;
                    break;
                }
            }
            return value;
        }
    }
}
