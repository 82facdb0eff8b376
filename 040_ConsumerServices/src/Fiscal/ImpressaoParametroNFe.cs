
namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Carries only the invoice code to be printed.
    /// </summary>
    public class ImpressaoParametroNFe
    {
        /// <summary>
        /// Código identificador da nota.
        /// </summary>
        public long CodigoNFe { get; set; }
    }
}
