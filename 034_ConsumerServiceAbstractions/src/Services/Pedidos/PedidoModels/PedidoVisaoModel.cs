/*
 * Detailed order view that extends PedidoBase with integration info, an origin flag, editability,
 * an outsourced-delivery flag and CardapioDigitalSenha text.
 */
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	[Serializable]
	public class PedidoVisaoModel : PedidoBase
	{
		public bool OrigemIntegracao { get; set; }
		public bool Editavel { get; set; }
		public IntegracaoInfoModel Integracao { get; set; }
		public string CardapioDigitalSenha { get; set; }
		public bool EntregaTerceirizada { get; set; }
    }
}
