namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Utilizados pelos serviços
/// </summary>
public class FilaPedidoEntregador
{
    /// <summary>
    /// Payload between the app and the deliverer, identified by string ids.
    /// </summary>
    public string IdentificadorApp { get; set; }

    /// <summary>
    /// Status is free text.
    /// </summary>
    public string Status { get; set; }

    public string IdentificadorEntregador { get; set; } // Identificador do Entregador
}
