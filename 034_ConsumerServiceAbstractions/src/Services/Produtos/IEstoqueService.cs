/*
 * Stock ledger contract: it records an entry, an exit tied to an order item, and that item's
 * return. Only the exit returns a result model.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos.EstoqueModels;

namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public interface IEstoqueService
    {
        IExecutionResponse LancarEntrada(LancamentoEstoqueEntradaParam param);

        SingleResponse<EstoqueSaidaResposta> LancarSaida(int codItemPedido, LancamentoEstoqueParam param);
        IExecutionResponse LancarDevolucao(int codItemPedido, LancamentoEstoqueParam param);
    }
}
