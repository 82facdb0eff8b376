namespace Consumer.Services.Fiscal
{
    public class CancelamentoParametroNFe
    {
        /// <summary>
        /// Código identificador da nota.
        /// </summary>
        public long CodigoNFe { get; set; }
        /// <summary>
        /// Reason sent with the cancellation; nothing here checks it for null or length.
        /// </summary>
        public string Justificativa { get; set; }
    }
}
