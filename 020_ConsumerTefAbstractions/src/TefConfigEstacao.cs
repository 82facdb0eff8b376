namespace Consumer.TefAbstractions
{
    /// <summary>
    /// Holds the settings for one cashier station, kept apart from the settings shared by every
    /// station in TefConfigGeral.
    /// </summary>
    public class TefConfigEstacao
    {
        /// <summary>
        ///     Usa estes valores:
        ///     0 = nao
        ///     1 = sim
        /// </summary>
        public int UtilizaPinPad { get; set; }

        /// <summary>
        ///     Ponto de Captura UNICO desta estação
        /// </summary>
        public string PontoCaptura { get; set; }

        /// <summary>
        ///     Ex: C:\Temp\PayGo\
        /// </summary>
        public string Diretorio { get; set; }

        /// <summary>
        /// The three names below are stored as plain strings and are not checked here.
        /// </summary>
        public string ImpressoraCupom { get; set; }

        public string Certificado { get; set; }

        public string ImpressoraNFe { get; set; }
    }
}
