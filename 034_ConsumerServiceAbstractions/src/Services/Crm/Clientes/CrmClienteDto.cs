/*
 * A CRM customer record with order and message statistics. The nullable fields let a customer with
 * no orders or messages be told apart from real zero values, and Novo is a flag this type never
 * sets itself.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Clientes;

public class CrmClienteDto
{
    public bool Novo { get; set; }
    public int Codigo { get; set; }
    public DateTime AtualizadoEm { get; set; }
    public DateTime? UltimaMensagemEm { get; set; }
    public DateTime? BloqueioMensagemEm { get; set; }
    public DateTime? UltimoPedidoEm { get; set; }
    public int? QuantidadePedido { get; set; }
    public decimal? ValorTicketMedio { get; set; }
    public int? MediaDiasEntrePedido { get; set; }
    public int? CodigoProdutoDetalhePreferido { get; set; }
}
