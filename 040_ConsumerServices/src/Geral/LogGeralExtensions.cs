/*
 * Builds log text for an enable or disable action: it starts with "Habilitou" or "Desabilitou" and
 * appends each extra text after "; ".
 */
using System.Text;

namespace Consumer.Services.Geral
{
    public static class LogGeralExtensions
    {
        private static string FormatarTextoHabilitadoInternal(bool status, string[] complementos)
        {
            StringBuilder sb = new StringBuilder();

            if (status)
            {
                sb.Append("Habilitou");
            }
            else
            {
                sb.Append("Desabilitou");
            }

            foreach (var complemento in complementos)
            {
                sb.Append(string.Format("; {0}", complemento));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Passes no extras, so the result is just "Habilitou" or "Desabilitou"; the service
        /// instance itself is not used.
        /// </summary>
        public static string FormatarTextoHabilitado(this LogGeralService self, bool status)
        {
            return FormatarTextoHabilitadoInternal(status, new string[] { });
        }
    }
}
