/*
 * Five short-backed segment values numbered 1 to 5, each with a Description attribute holding its
 * display text. The default value zero names no member.
 */
using System.ComponentModel;

namespace Consumer.ServiceAbstractions.Services.Crm.Segmentos
{
    public enum CrmSegmentos : short
    {
        [Description("Clientes Inativos")]
        ClientesInativos = 1,
        [Description("Ticket Médio Baixo")]
        TicketMedioBaixo = 2,
        [Description("Ticket Médio Alto")]
        TicketMedioAlto = 3,
        [Description("Novos Clientes")]
        NovosClientes = 4,
        [Description("Clientes Frequentes")]
        ClientesFrequentes = 5,
    }
}
