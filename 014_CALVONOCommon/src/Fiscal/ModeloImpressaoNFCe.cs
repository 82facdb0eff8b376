namespace CALVONO.Common.Fiscal
{
    /// <summary>
    /// Lista de possíveis modelos de impressão do cupom NFC-e.
    /// </summary>
    public static class ModeloImpressaoNFCe
    {
        #region Formatado para bobina de 80mm

        /// <summary>
        /// Retrato 80mm <para>Arquivo: retrato.rtm</para>
        /// </summary>
        public static string Retrato { get { return "retrato.rtm"; } }

        /// <summary>
        /// Retrato 80mm Texto <para>Arquivo: retrato_texto.rtm</para>
        /// </summary>
        public static string RetratoTexto { get { return "retrato_texto.rtm"; } }

        #endregion

        #region Formatado para bobina de 58mm

        /// <summary>
        /// Retrato 58mm <para>Arquivo: retrato58mm.rtm</para>
        /// </summary>
        public static string Retrato58mm { get { return "retrato58mm.rtm"; } }

        /// <summary>
        ///  Retrato A4 <para>Arquivo: retratoa4.rtm</para>
        /// </summary>
        public static string RetratoA4 { get { return "retratoa4.rtm"; } }


        #endregion
    }
}
