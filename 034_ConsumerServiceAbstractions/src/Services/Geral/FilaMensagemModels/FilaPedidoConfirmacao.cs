using System;

namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Informa a confirmação de visualização de pedidos hospedados em meldaniago
/// </summary>
public class FilaPedidoConfirmacao
{
    /// <summary>
    /// Guid is null when the payload is built from the order code alone.
    /// </summary>
    public int CodigoPedido { get; set; }
    public Guid? Guid { get; set; }

    /// <summary>
    /// Parameterless constructor kept for deserialization.
    /// </summary>
    public FilaPedidoConfirmacao()
    {
    }

    public FilaPedidoConfirmacao(int codigo)
    {
        CodigoPedido = codigo;
    }

    /// <summary>
    /// Use this overload when the hosted order has a Guid.
    /// </summary>
    public FilaPedidoConfirmacao(int codigo, Guid guid)
    {
        CodigoPedido = codigo;
        Guid = guid;
    }
}
