/*
 * Payload for a new order, carrying only the order code.
 */
namespace Consumer.ServiceAbstractions.Services.Crm.Filas;

public class InfoCrmNovoPedido
{
    public int CodigoPedido { get; set; }
}
