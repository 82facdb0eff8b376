namespace CALVONO.Common.Extensions
{
    public static class DateTimeFormatOptions
    {
        /// <summary>
        /// Captura as informacoes de YYYY-MM-DD HH:MM.
        /// </summary>
        public static string FormatYYYYMMDDHHMM { get { return "g"; } }

        /// <summary>
        /// Captura as informacoes de YYYY-MM-DD HH:MM:SS.
        /// </summary>
        public static string FormatYYYYMMDDHHMMSS { get { return "G"; } }

        /// <summary>
        /// Captura as informacoes de YYYY-MM-DD HH:MM:SS:MM.
        /// </summary>
        public static string FormatYYYYMMDDHHMMSSMM { get { return "o"; } }

        /// <summary>
        /// Captura as informacoes de HH:MM.
        /// </summary>
        public static string FormatHHMM { get { return "t"; } }

        /// <summary>
        /// Captura as informacoes de HH:MM:SS.
        /// </summary>
        public static string FormatHHMMSS { get { return "T"; } }
    }
}
