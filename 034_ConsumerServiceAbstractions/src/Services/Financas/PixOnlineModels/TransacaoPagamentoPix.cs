
/*
 * Result of an online Pix payment for an order. Every field except CodigoPedido and ValorPix is a
 * string, including the status, the identifiers and an image as Base64 text, so a null string
 * means that value was not supplied.
 */
namespace Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels
{
    public class TransacaoPagamentoPix
    {

        public int CodigoPedido { get; set; }
        public decimal ValorPix { get; set; }
        public string PagamentoId { get; set; }
        public string Status { get; set; }
        public string PixTransactionId { get; set; }
        public string PixImageInBase64 { get; set; }
        public string AuthorizationCode { get; set; }
        public string ReferenceId { get; set; }
        public string PaymentMethodName { get; set; }
        public string Provedor { get; set; }
        public string ErrorMessage { get; set; }
        public string EndToEndId { get; set; }
    }
}
