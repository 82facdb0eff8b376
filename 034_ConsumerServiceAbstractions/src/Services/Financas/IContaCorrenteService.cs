using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define funções de manipulação e registro do caixa corrente (contas a receber e pagar)
    /// </summary>
    public interface IContaCorrenteService
    {
        /// <summary>
        /// Posts an order's amounts to the current account.
        /// </summary>
        IExecutionResponse LancarPedido(int codPedido, LancamentoParam param);

        IExecutionResponse EstornarPedido(int codPedido, All.OrigemBaseParam param);

        /// <summary>
        /// Returns the order's posted total, so it can be compared with SomarPagamentoPedido.
        /// </summary>
        SingleResponse<decimal> SomarLancamentoPedido(int codPedido);
    }
}
