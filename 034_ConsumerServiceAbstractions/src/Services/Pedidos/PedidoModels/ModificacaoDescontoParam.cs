/*
 * Pairs an OpcoesDesconto choice with a decimal amount for a discount change.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    public class ModificacaoDescontoParam
    {
        public OpcoesDesconto Opcao { get; set; }
        public decimal Valor { get; set; }
    }
}
