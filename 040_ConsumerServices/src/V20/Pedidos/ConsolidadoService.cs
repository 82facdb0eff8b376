/*
 * Looks up a customer's order history and wraps each result in a response object: the date of the
 * last order, a consolidated summary of orders and the codes of the most-bought products. A
 * private helper sets the start of a look-back window. The window starts at midnight on the
 * database's current date, minus the number of days set in the CRM configuration. The summary and
 * favourites queries both use that start as their lower bound, while the last-order query uses no
 * window. Failures are logged when a logger exists and are returned inside the response instead of
 * being thrown.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Linq;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.RepositoriesCmd.ConsolidadoCmd;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;

namespace Consumer.Services.V20.Pedidos
{
    public class ConsolidadoService : ServiceUnit, IConsolidadoService
    {
        public override void Inicializar()
        {
            base.Inicializar();
        }

        public SingleResponse<DateTime?> RetornarUltimaDataPedido(int codCliente)
        {
            try
            {
                // Only this query ignores the look-back window; it receives just the customer
                // code.
                var result = Options.CmdUnit.ConsolidadoCmd.SelecionarDataUltimoPedido(codCliente);
                return new SingleResponse<DateTime?>(result);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteException(exc);
                // A ResponseException already carries a response, so it is converted to the target
                // type rather than wrapped. Any other exception falls through to the general
                // handler below.
                return exc.Response.ToSingleResponse<DateTime?>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<DateTime?>(exc);
            }
        }

        private DateTime RetornarInicioInternal()
        {
            var crmConfig = ConfiguracaoFlyweight.GetCrmConfig(false);
            // The reference date comes from the database clock, not the application server, and
            // .Date drops the time, so the window always starts at midnight.
            var dtref = Options.CmdUnit.DbCmd.ObterDataHora().Date;
            // With DiasCalculo = 30, the start is midnight 30 days before the database's current
            // date. A null DiasCalculo makes .Value throw, and the caller's catch block turns that
            // into an error response.
            var dtStart = dtref.AddDays(-1 * crmConfig.DiasCalculo.Value);
            return dtStart;
        }

        public SingleResponse<DateTime?> RetornarInicio()
        {
            try
            {
                // This method has no ResponseException branch, so any failure in the helper is
                // wrapped as a generic error.
                return new SingleResponse<DateTime?>(RetornarInicioInternal());  
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<DateTime?>(exc);
            }
        }

        public SingleResponse<InfoPedidoConsolidado> RetornarConsolidadoPedido(int codCliente)
        {
            try
            {
                var dataRef = RetornarInicioInternal();
                var result = Options.CmdUnit.ConsolidadoCmd.SelecionarConsolidadoPedido(codCliente, dataRef);
                // FirstOrDefault keeps only the first row. An empty result gives a successful
                // response whose model is null.
                return new SingleResponse<InfoPedidoConsolidado>(result.FirstOrDefault());
            }
            catch (ResponseException exc)
            {
                Logger?.WriteException(exc);

                return exc.Response.ToSingleResponse<InfoPedidoConsolidado>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<InfoPedidoConsolidado>(exc);
            }
        }

        public ListResponse<int?> RetornarCodigoProdutosPreferidos(int codCliente, int primeiros)
        {
            try
            {
                var dataRef = RetornarInicioInternal();
                // The primeiros count is passed unchanged to the query, along with the same window
                // start used by the consolidated summary.
                var result = Options.CmdUnit.PedidoCmd.SelecionarProdutosMaisComprados(codCliente, dataRef, primeiros);
                return new ListResponse<int?>(result);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteException(exc);

                return exc.Response.ToListResponse<int?>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new ListResponse<int?>(exc);
            }
        }
    }
}
