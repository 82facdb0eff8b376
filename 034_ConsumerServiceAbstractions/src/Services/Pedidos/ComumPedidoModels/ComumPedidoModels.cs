/*
 * Data carriers for order processing, print and change records, plus a notification-message
 * parameter. AlteracaoPedidoInfo and MensagemNotificacaoParam hold the same data: the change kind,
 * the origin (default Desktop), the station name and an optional order type. Only
 * MensagemNotificacaoParam names its origin OrigemOperacao and implements IOrigemInfo, as
 * OrigemBaseParam does.
 */
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels
{
	public class ProcessamentoPedidoInfo
	{
		public int Codigo { get; set; }
		public OperacoesProcessamentoPedido Operacao { get; set; }
		public Nullable<DateTime> Momento { get; set; }
	}
	public class ImpressaoPedidoInfo
	{
		public int Codigo { get; set; }
		public int CodigoPedido { get; set; }
		public string Tipo { get; set; }
		public string Status { get; set; }
		public string Origem { get; set; }
		public DateTime Data { get; set; }
	}
	public class AlteracaoPedidoInfo
	{
		public int Codigo { get; set; }
		public AlteracoesPedido Alteracao { get; set; }
		public OrigemOperacao Origem { get; set; } = OrigemOperacao.Desktop;
		public string NomeEstacao { get; set; }
		public PedidosTipo? Tipo { get; set; }
	}

	public class MensagemNotificacaoParam : IOrigemInfo
	{
		public AlteracoesPedido Alteracao { get; set; }
		public OrigemOperacao OrigemOperacao { get; set; } = OrigemOperacao.Desktop;
		public string NomeEstacao { get; set; }
		public PedidosTipo? Tipo { get; set; }
	}
}
