/*
 * Runs order payment queries through a payment service and turns every result or failure into a
 * list response. Each public method creates a unit options object from Logger and DbSettings and
 * asks Factory for a payment service bound to it. It then forwards the order code and returns that
 * service's response. Exceptions thrown inside the try are logged and returned as error responses
 * instead of propagating. The options object is disconnected in finally, so each call opens and
 * closes its own unit.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;

namespace Consumer.Services.V20.Financas
{
    public class FinanceiroHubService : HubService, IFinanceiroHubService
    {
        public FinanceiroHubService() : base()
        {

        }


        #region IDisposable Impl

        /// <summary>
        /// Only sets the disposed flag, and a second call returns early; connections are not held
        /// here, since each query disconnects its own options.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            disposed = true;
        }
        #endregion

        public ListResponse<PedidoPagamentoVisaoModel> SelecionarListaResumo(int codPedido)
        {
            ListResponse<PedidoPagamentoVisaoModel> ret;
            // Starts as null so that if Create throws, the finally block's null-conditional call
            // skips Disconnect instead of failing.
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                ret = Factory.CriarPagamentoService(options).SelecionarListaResumo(codPedido);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                // A ResponseException already carries a response, so it is converted to the list
                // shape rather than replaced by a new one built from the exception.
                ret = ex.Response.ToListResponse<PedidoPagamentoVisaoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Any other failure is wrapped in a fresh list response built from the exception,
                // after logging it.
                ret = new ListResponse<PedidoPagamentoVisaoModel>(ex);
            }
            finally
            {
                // Runs on success and on both catch paths, so the unit opened by Create is
                // disconnected whenever it was created.
                options?.Disconnect();
            }
            return ret;

        }



        /// <summary>
        /// Seleciona uma lista de visões de pagamento 
        /// </summary>
        /// <param name="codPedido">Código do pedido selecionado</param>
        public ListResponse<PagamentoVisaoModel> SelecionarVisao(int codPedido)
        {
            // Follows the same create, call, catch and disconnect sequence as
            // SelecionarListaResumo, but the payment service is asked for SelecionarVisao instead.
            ListResponse<PagamentoVisaoModel> ret;
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                ret = Factory.CriarPagamentoService(options).SelecionarVisao(codPedido);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                ret = ex.Response.ToListResponse<PagamentoVisaoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                ret = new ListResponse<PagamentoVisaoModel>(ex);
            }
            finally
            {
                options?.Disconnect();
            }
            return ret;

        }
    }
}
