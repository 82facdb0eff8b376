/*
 * Lists orders by closing date for JSON removal, then removes the stored JSON for one order at a
 * time. SelecionarPedidosRemoverJson builds a closing-date filter with a row limit and hands it to
 * the VendaCmd query. LimparJson takes one PedidoJsonInfo of the kind that query returns and
 * routes it, by origin, to the matching removal command. The four service fields are shared with
 * the other parts of the partial class, where srvComumPedido serves the courier methods.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.Common.Filters.Extensions;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.Services.Infra;
using Consumer.Services.Infra.Commands;
using Consumer.Services.Infra.Filters;
using Consumer.Services.Infra.Filters.Pedidos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO;
using CALVONO.Common;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService : ServiceUnit, IPedidoService
    {
        /// <summary>
        /// Not assigned in the code shown here; AtualizarColaboradorInterno uses it for the courier
        /// queue and notification calls.
        /// </summary>
        private IComumPedidoService srvComumPedido;
        private ILogService srvLog;
        private IProdutoService srvProduto;
        private IClienteService srvCliente;

        public ListResponse<PedidoJsonInfo> SelecionarPedidosRemoverJson(PesquisaPedidoJsonParam param)
        {
            ListResponse<PedidoJsonInfo> response;

            try
            {
                var filters = new List<Abstractions.Data.Filters.IFilterItem>();
                // Only orders with FechadoEm at or before param.FechadoAte match; for example, the
                // last day of a month selects everything closed up to that day. Take caps how many
                // rows come back.
                filters.AddFilter(PedidoColunas.FechadoEm, Abstractions.Data.Filters.FilterOperators.LessThanOrEqual, param.FechadoAte);

                CmdSelectParam cmdParam = new CmdSelectParam()
                {
                    Take = param.Take,
                    Filters = filters,
                };

                response = new ListResponse<PedidoJsonInfo>(Options.CmdUnit.VendaCmd.SelecionarPedidosRemoverJson(cmdParam));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToListResponse<PedidoJsonInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<PedidoJsonInfo>(ex);
            }

            return response;
        }

        public IExecutionResponse LimparJson(PedidoJsonInfo pedido)
        {
            try
            {
                // An origin with no case below falls through with nothing removed and still
                // returns a success response.
                switch (pedido.OrigemEnum)
                {
                    case PedidoOrigens.iFood:
                        Options.CmdUnit.VendaCmd.RemoverJsonPedidoIFood(pedido.Codigo);
                        break;
                    // Menu and TaOnline orders share the same payload store, so both use the
                    // MeldaNia removal.
                    case PedidoOrigens.Menu:
                    case PedidoOrigens.TaOnline:
                        Options.CmdUnit.VendaCmd.RemoverJsonPedidoMeldaNia(pedido.Codigo);
                        break;
                    case PedidoOrigens.OrderIntegration:
                        Options.CmdUnit.VendaCmd.RemoverJsonPedidoOrderIntegration(pedido.Codigo);
                        break;
                }

                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                // A ResponseException is returned as it is, since it already carries a response.
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }
    }
}
