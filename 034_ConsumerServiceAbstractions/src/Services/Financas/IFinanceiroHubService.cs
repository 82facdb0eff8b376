/*
 * Financial hub that also inherits IHubService, ILoggable and IDisposable, so whoever holds one
 * should dispose it. Its two list calls have the same signatures as the calls of the same names in
 * IPagamentoService.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using System;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define a funcoes vinculadas ao Hub financeiro
    /// </summary>
    public interface IFinanceiroHubService : IHubService, ILoggable, IDisposable
    {
        ListResponse<PedidoPagamentoVisaoModel> SelecionarListaResumo(int codPedido);

        ListResponse<PagamentoVisaoModel> SelecionarVisao(int codPedido);
    }
}
