/*
 * Turns command-line arguments of the form key=value into an ordered list of key/value pairs,
 * keeping duplicates and giving keys without "=" a null value.
 */
using System;
using System.Collections.Generic;


namespace Consumer.Utils.WindowsDesktop
{
    /// <summary>
    /// Classe utilitários para programas
    /// </summary>
    public static class ProgramHelper
    {
        /// <summary>
        /// Realiza a separação dos argumentos com valor passados por parâmetro
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static List<KeyValuePair<string, string>> SepararArgumentosValor(string[] args)
        {
            List<KeyValuePair<string, string>> argumentos = new List<KeyValuePair<string, string>>();
            KeyValuePair<string, string> argumento;

            foreach (string ar in args)
            {
                // Empty parts are dropped. "a=b" gives ("a","b"), "flag" gives ("flag",null),
                // "a=b=c" gives ("a","b"), and "=x" gives ("x",null). An argument made only of "="
                // yields an empty array, so strAr[0] throws IndexOutOfRangeException.
                string[] strAr = ar.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                string chave = strAr[0];
                string valor = null;
                if (strAr.Length > 1)
                {
                    valor = strAr[1];
                }

                // A List is used, so repeated keys are all kept in argument order.
                argumento = new KeyValuePair<string, string>(chave, valor);
                argumentos.Add(argumento);
            }

            return argumentos;
        }
    }
}
