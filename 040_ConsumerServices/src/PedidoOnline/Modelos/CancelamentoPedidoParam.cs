/*
 * Carries a cancellation type and a reason text for cancelling an order, set through properties or
 * the two-argument constructor.
 */
using DeliveryIntegration.Domain.Models;

namespace Consumer.Services.PedidoOnline.Modelos
{
    public class CancelamentoPedidoParam
    {
        public CancellationType TipoCancelamento { get; set; }

        public string Motivo { get; set; }

        public CancelamentoPedidoParam()
        { }

        public CancelamentoPedidoParam(CancellationType tipo, string motivo)
        {
            this.TipoCancelamento = tipo;
            this.Motivo = motivo;
        }
    }
}
