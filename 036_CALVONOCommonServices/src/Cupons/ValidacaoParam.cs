/*
 * Input to ValidadorCupomService.Validar: coupon name, order origin, optional client, current
 * order code and order total.
 */
namespace CALVONO.Common.Services.Cupons
{
    public class ValidacaoParam
    {
        public string NomeCupom { get; set; }
        public OrigensPedido OrigemPedido { get; set; }

        /// <summary>
        /// Validar rejects a null here only when the coupon is first-purchase-only or has a
        /// per-client limit.
        /// </summary>
        public long? CodigoCliente { get; set; }

        public long CodigoPedidoAtual { get; set; } 

        public decimal ValorPedido { get; set; }

    }
}
