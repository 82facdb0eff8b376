namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Carries only the invoice code whose pending state is to be resolved.
    /// </summary>
    public class ResolucaoParametroNFe
    {
        /// <summary>
        /// Código identificador da nota.
        /// </summary>
        public long CodigoNFe { get; set; }
    }
}
