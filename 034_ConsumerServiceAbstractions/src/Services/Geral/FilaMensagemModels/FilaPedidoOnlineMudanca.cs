/*
 * Order-change queue message for online orders, which adds a change type and an optional reason to
 * the inherited order code.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public class FilaPedidoOnlineMudanca : FilaPedidoMudanca
{
    public TiposMudancaPedidoFila TipoMudanca { get; set; }

    public string? Motivo { get; set; }

    public FilaPedidoOnlineMudanca()
    {
    }

    public FilaPedidoOnlineMudanca(int codigo, TiposMudancaPedidoFila tipoMudanca) : base(codigo)
    {
        TipoMudanca = tipoMudanca;
    }
}
