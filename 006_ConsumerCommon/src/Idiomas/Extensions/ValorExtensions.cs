using System.Globalization;

namespace Consumer.Common.Idiomas.Extensions
{
    /// <summary>
    /// Valores no formato do idioma atual.
    /// </summary>
    public static class ValorExtensions
    {
        /// <summary>
        /// Two decimals with the current culture's separators, e.g. 1234.5 prints as 1.234,50
        /// under pt-BR.
        /// </summary>
        public static string ToStringLocal(this decimal self)
        {
            return self.ToString("N2", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Null prints as an empty string.
        /// </summary>
        public static string ToStringLocal(this decimal? self)
        {
            return self.HasValue ? self.Value.ToStringLocal() : "";
        }
    }
}
