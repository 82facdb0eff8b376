/*
 * Payload for a campaign message to one customer. The link code, check time and order code are
 * optional and stay null when absent.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Filas;

public class InfoCrmMensagemCampanha
{
    public int CodigoCliente { get; set; }
    public int CodigoCampanha { get; set; }
    public int? CodigoCampanhaCliente { get; set; }
    public DateTime? VerificadoEm { get; set; }
    public int? CodigoPedido { get; set; }
}
