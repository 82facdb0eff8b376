/*
 * Finalization validation options like those of ValidacaoEdicaoParam plus an item check; by
 * default the closing check is off, the origin is Desktop, and the delivery and item checks are
 * on.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class ValidacaoFinalizacaoParam : BaseParam
	{
        public bool ValidarPedidoEmFechamento { get; set; }
        public OrigemOperacao Origem { get; set; } = OrigemOperacao.Desktop;
        public bool ValidarDelivery { get; set; } = true;
        public bool ValidarItens { get; set; } = true;

        public ValidacaoFinalizacaoParam() { }

        /// <summary>
        /// Lets callers set only the item check while the other defaults stay in place.
        /// </summary>
        public ValidacaoFinalizacaoParam(bool validarItens)
        {
            this.ValidarItens = validarItens;
        }
    }
}
