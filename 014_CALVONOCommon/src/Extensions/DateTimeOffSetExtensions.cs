using System;

namespace CALVONO.Common.Extensions
{
    public static class DateTimeOffSetExtensions
    {
        /// <summary>
        /// Formatar a data para formato string padrão.
        /// </summary>
        public static string Formatar(this DateTimeOffset valor)
        {
            // "zzz" writes the offset as "-03:00", e.g. "2018-06-01T12:35:10-03:00".
            return valor.ToString("yyyy-MM-ddTHH:mm:sszzz");
        }

        /// <summary>
        /// Formatar a data para formato string padrão.
        /// </summary>
        public static string Formatar(this DateTimeOffset? valor)
        {
            if (valor == null) return null;

            return valor.Value.Formatar();
        }

        /// <summary>
        /// Formatar a data para formato string padrão incluindo os milisegundos.
        /// </summary>
        public static string FormatarComMilisegundos(this DateTimeOffset valor)
        {
            return valor.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
        }

        /// <summary>
        /// Formatar a data para formato string padrão incluindo os milisegundos.
        /// </summary>
        public static string FormatarComMilisegundos(this DateTimeOffset? valor)
        {
            if (valor == null) return null;

            return valor.Value.FormatarComMilisegundos();
        }
    }
}
