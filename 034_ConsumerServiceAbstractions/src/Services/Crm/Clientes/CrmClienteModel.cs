/*
 * Read shape of a CRM customer. It has the statistics of CrmClienteDto without Novo or the
 * preferred product code, and adds the customer's name and phone.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Clientes;

public class CrmClienteModel
{
    public int Codigo { get; set; }
    public DateTime AtualizadoEm { get; set; }
    public DateTime? UltimaMensagemEm { get; set; }
    public DateTime? BloqueioMensagemEm { get; set; }
    public DateTime? UltimoPedidoEm { get; set; }
    public int? QuantidadePedido { get; set; }
    public decimal? ValorTicketMedio { get; set; }
    public int? MediaDiasEntrePedido { get; set; }
    public string Nome { get; set; }
    public string Telefone { get; set; }
}
