/*
 * Gathers the data for a Pix payment on an order: amount, method, optional operator and request
 * codes, payer identity, status and identifiers.
 */
namespace Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels
{
    public class DefinicoesPagamentoPix
    {
        public int CodigoPedido { get; set; }
        public int CodigoFormaPagamento { get; set; }
        /// <summary>
        /// short?, the same type as FormaPagamentoDto.CodigoCredenciadoraCartao, so values move
        /// between them without conversion.
        /// </summary>
        public short? CodigoOperadoraCartao { get; set; }
        public decimal ValorPix { get; set; }
        /// <summary>
        /// Nullable, so a definition can exist before any payment request code is assigned.
        /// </summary>
        public int? CodSolicPagamento { get; set; }
        public string PagamentoId { get; set; }
        public string NumeroAutorizacao { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public string CnpjOuCpf { get; set; }
        public string Situacao { get; set; }
        public string EndToEndId { get; set; }
    }
}
