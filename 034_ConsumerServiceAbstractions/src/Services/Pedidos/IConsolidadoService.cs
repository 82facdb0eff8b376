/*
 * Consolidated order data per customer: last order date, a start date, a summary, and favourite
 * product codes.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.RepositoriesCmd.ConsolidadoCmd;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IConsolidadoService
    {
        SingleResponse<DateTime?> RetornarUltimaDataPedido(int codCliente);

        SingleResponse<DateTime?> RetornarInicio();

        SingleResponse<InfoPedidoConsolidado> RetornarConsolidadoPedido(int codCliente);

        /// <summary>
        /// primeiros sets how many codes are requested; the list elements are nullable ints.
        /// </summary>
        ListResponse<int?> RetornarCodigoProdutosPreferidos(int codCliente, int primeiros);
    }
}
