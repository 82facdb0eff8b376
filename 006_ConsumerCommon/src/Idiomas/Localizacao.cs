using System.Globalization;

namespace Consumer.Common.Idiomas
{
    /// <summary>
    /// Idioma da interface em uso (a cultura que o web app define por requisição).
    /// </summary>
    public static class Localizacao
    {
        /// <summary>
        /// True when the interface culture is Brazilian Portuguese (pt-BR).
        /// </summary>
        public static bool VerificarBrasilUI()
        {
            return CultureInfo.CurrentUICulture.Name == "pt-BR";
        }
    }
}
