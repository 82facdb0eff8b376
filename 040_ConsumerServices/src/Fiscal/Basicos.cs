namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// COFINS
    /// </summary>
    public class InfoCofins
    {
        /// <summary>
        /// Código da COFINS
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Situação do COFINS
        /// </summary>
        public string Situacao { get; set; }

        /// <summary>
        /// Tipo da Aliquota
        /// </summary>
        public string TipoAliquota { get; set; }

        /// <summary>
        /// Aliquota
        /// </summary>
        public decimal? Aliquota { get; set; }
    }

    /// <summary>
    /// PIS
    /// </summary>
    public class InfoPis
    {
        /// <summary>
        /// Código do Pis
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Situação do Pis
        /// </summary>
        public string Situacao { get; set; }

        /// <summary>
        /// Tipo da Aliquota
        /// </summary>
        public string TipoAliquota { get; set; }

        /// <summary>
        /// Aliquota
        /// </summary>
        public decimal? Aliquota { get; set; }
    }
}
