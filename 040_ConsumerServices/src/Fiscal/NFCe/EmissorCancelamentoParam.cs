/*
 * Carries a cancellation's justification, protocol, status code and message, and whether to carry
 * out the cancellation.
 */
namespace Consumer.Services.Fiscal.NFCe
{
    public class EmissorCancelamentoParam
    {
        public string Justificativa { get; set; }
        public long Protocolo { get; set; }
        public short CodigoStatus { get; set; }
        public string MensagemStatus { get; set; }
        public bool EfetivaCancelamento { get; set; }
    }
}
