/*
 * Edit validation options on top of BaseParam: the closing check is off, the origin is Desktop,
 * and the delivery check is on unless changed.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class ValidacaoEdicaoParam : BaseParam
	{		
		public bool ValidarPedidoEmFechamento { get; set; }
        public OrigemOperacao Origem { get; set; } = OrigemOperacao.Desktop;
        public bool ValidarDelivery { get; set; } = true;        
    }
}
