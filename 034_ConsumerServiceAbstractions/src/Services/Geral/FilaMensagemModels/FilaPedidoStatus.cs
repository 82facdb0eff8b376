/*
 * Queue message that pairs an order code with a status string; the two-argument constructor sets
 * both fields and the parameterless one sets neither.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Utilizados pelos serviços
/// </summary>
public class FilaPedidoStatus
{
    public int CodigoPedido { get; set; }

    public string Status { get; set; }

    public FilaPedidoStatus()
    {
    }

    public FilaPedidoStatus(int codigo, string status)
    {
        CodigoPedido = codigo;
        Status = status;
    }
}
