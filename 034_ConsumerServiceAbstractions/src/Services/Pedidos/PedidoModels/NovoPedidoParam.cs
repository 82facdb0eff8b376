/*
 * Input for creating an order: it extends OrigemBaseParam with table, client, collaborator,
 * service fee, machine and Senha data.
 */
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class NovoPedidoParam : OrigemBaseParam
	{
		public int? NumeroMesaComanda { get; set; }
        public string Observacao { get; set; }
        public int? CodigoCliente { get; set; }
        public int? CodigoColaborador { get; set; }
		public decimal? PercentualTaxaServico { get; set; }
        /// <summary>
        /// If left unset, the instance uses the Delivery type, the ComandaEletronica origin, one
        /// person, tag "D" and fee lookup turned on.
        /// </summary>
        public PedidosTipo Tipo { get; set; } = PedidosTipo.Delivery;
		public PedidoOrigens Origem { get; set; } = PedidoOrigens.ComandaEletronica;
        public int QtdPessoas { get; set; } = 1;
		public string Tag { get; set; } = "D";
		public bool BuscarTaxaServico { get; set; } = true;
		public string MaquinaId { get; set; }
		public int? Senha { get; set; }
	}
}
