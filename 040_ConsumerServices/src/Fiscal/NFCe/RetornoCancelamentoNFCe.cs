/*
 * Holds the result of an NFC-e cancellation request: whether sending failed, the raw response, the
 * protocol and the status code and message.
 */
namespace Consumer.Services.Fiscal.NFCe
{
    public class RetornoCancelamentoNFCe
    {
        public bool ErroEnvio { get; set; }
        public string RetornoOriginal { get; set; }
        public long Protocolo { get; set; }
        public short CodigoStatus { get; set; }
        public string MensagemStatus { get; set; }

        /// <summary>
        /// ErroEnvio explicitly starts false, meaning no send error until one is recorded.
        /// </summary>
        public RetornoCancelamentoNFCe()
        {
            this.ErroEnvio = false;
        }
    }
}
