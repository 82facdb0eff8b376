using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

/// <summary>
/// Free-text client search; a single value is matched against several fields.
/// </summary>
public class PesquisaClienteParam
{
    /// <summary>
    /// Conteúdo a ser procurado no nome, telefone ou documento do cliente
    /// </summary>
    public string? Conteudo { get; set; }
}
