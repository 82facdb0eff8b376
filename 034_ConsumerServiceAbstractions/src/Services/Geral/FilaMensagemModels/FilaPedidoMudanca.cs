namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Informa mudanças em pedidos para que outros PDVs atualizem sua listagem na versão gerenciadora.
/// </summary>
public class FilaPedidoMudanca
{
    /// <summary>
    /// Only the order code is sent; receivers reload the order themselves.
    /// </summary>
    public int CodigoPedido { get; set; }

    /// <summary>
    /// Parameterless constructor for deserialization.
    /// </summary>
    public FilaPedidoMudanca()
    {
    }

    public FilaPedidoMudanca(int codigo)
    {
        CodigoPedido = codigo;
    }
}
