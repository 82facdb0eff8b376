/*
 * Each of the three methods opens its own unit of work from Logger and DbSettings, asks Factory
 * for the order or integration service bound to it, and returns that service's response. Errors
 * are not thrown to the caller. Any exception is logged and returned as a failed response built
 * from it. The finally block disconnects the unit on both paths.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Extensions;
using System;
using IntegracaoPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;


namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService
    {
        public IExecutionResponse RemoverImpressaoMobile(int codPedido)
        {
            // Starts as null so that, if UnitUtils.Create throws, the finally block skips
            // Disconnect.
            IUnitOptions? options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                IPedidoService pedidoService = Factory.CriarPedidoService(options);

                return pedidoService.RemoverImpressaoMobile(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // The caller sees this only as an IExecutionResponse that carries the exception.
                return new SingleResponse<IntegracaoPedidoModels.IntegracaoInfoModel>(ex);
            }
            finally
            {
                options?.Disconnect();
            }
        }

        /// <summary>
        /// faultItens is passed through unchanged to the integration service.
        /// </summary>
        public SingleResponse<IntegracaoPedidoModels.IntegracaoInfoModel> ObterInfoIntegracao(int codPedido, bool faultItens)
        {
            IUnitOptions? options = null;

            try
            {
                // The connection is per call, so two calls never share a unit or its state.
                options = UnitUtils.Create(Logger, DbSettings);

                return Factory.CriarIntegracaoPedidoService(options).ObterInfoIntegracao(codPedido, faultItens);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<IntegracaoPedidoModels.IntegracaoInfoModel>(ex);
            }
            finally
            {
                options?.Disconnect();
            }
        }
        /// <summary>
        /// Uses the same pattern as ObterInfoIntegracao, with its own connection, and returns the
        /// delivery model.
        /// </summary>
        public SingleResponse<IntegracaoPedidoModels.IntegracaoEntregaInfoModel> ObterInfoIntegracaoEntrega(int codPedido)
        {
            IUnitOptions? options = null;

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);

                return Factory.CriarIntegracaoPedidoService(options).ObterInfoIntegracaoEntrega(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<IntegracaoPedidoModels.IntegracaoEntregaInfoModel>(ex);
            }
            finally
            {
                options?.Disconnect();
            }
        }
    }
}
