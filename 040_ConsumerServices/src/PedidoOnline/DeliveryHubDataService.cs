/*
 * Wraps three data services (app settings, integration orders, shipping orders), all built by one
 * factory in the constructor, behind a single facade. Settings calls and several order lookups
 * pass straight through, so their results and exceptions reach the caller unchanged. The Buscar
 * and SelectEntrega lookups instead return a SingleResponse: a null result becomes a failure
 * carrying a Portuguese message, and an exception is logged through Logger when one is set and is
 * then returned inside the response instead of being thrown. ResolverPedido and RevisarFaultItem
 * turn a boolean outcome into an ExecutionResponse in the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;

namespace Consumer.Services.PedidoOnline
{
    public class DeliveryHubDataService : ServiceBase
    {
        /// <summary>
        /// Assigned only in the constructor and never replaced, so each instance uses the same
        /// three services for its whole lifetime.
        /// </summary>
        private readonly IAppSettingsService _appSettingsService;
        private readonly IIntegrationOrderDataService _integrationOrderDataService;
        private readonly IShippingOrderDataService _shippingOrderDataService;

        /// <summary>
        /// Logger is stored on the inherited property before the services are created; every catch
        /// block below reads it with a null check, so a null logger only disables logging.
        /// </summary>
        public DeliveryHubDataService(ILogger logger, IDHDataFactory factory)
        {
            Logger = logger;
            _appSettingsService = factory.CreateAppSettingsService();
            _integrationOrderDataService = factory.CreateIntegrationOrderDataService();
            _shippingOrderDataService = factory.CreateShippingOrderDataService();
        }

        /// <summary>
        /// A direct pass-through, so a failure in the settings service is thrown to the caller
        /// rather than wrapped.
        /// </summary>
        public AppSettingsModel Ler(short providerId)
        {
            return _appSettingsService.Ler(providerId);
        }

        public void ExcluirParametrosIntegracao(short providerId)
        {
            _appSettingsService.Excluir(providerId);
        }

        /// <summary>
        /// Filters by provider and status in the data service, and returns its list unchanged with
        /// no error handling.
        /// </summary>
        public List<OrderIntegration> ListaOrderIntegration(short providerId, StatusOrderIntegration status)
        {
            return _integrationOrderDataService.ListaOrderIntegration(providerId, status);
        }

        /// <summary>
        /// Unlike BuscarOrderIntegration, which calls the same lookup, this returns the entity or
        /// null directly and lets exceptions escape.
        /// </summary>
        public OrderIntegration SelectWithIncludes(int id)
        {
            return _integrationOrderDataService.SelectWithIncludes(id);
        }

        public OrderIntegration SelectPorPedido(int idPedido)
        {
            return _integrationOrderDataService.SelectPorPedido(idPedido);
        }

        /// <summary>
        /// Same lookup key as SelectPorPedido, but calls the query variant that loads related data
        /// and wraps the result.
        /// </summary>
        public SingleResponse<OrderIntegration> BuscarOrderIntegrationPorPedidoWithIncludes(int idPedido)
        {
            try
            {
                var response = _integrationOrderDataService.SelectPorPedidoWithIncludes(idPedido);

                // Not found is a normal failure result, not an exception: for example, an unknown
                // idPedido gives success false and the message.
                return response != null
                   ? new SingleResponse<OrderIntegration>(response)
                   : new SingleResponse<OrderIntegration>(false, "Não foi possível encontrar o pedido integrado.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // The exception goes back to the caller inside the response, so callers must check
                // the response instead of relying on a catch.
                return new SingleResponse<OrderIntegration>(ex);
            }
        }

        /// <summary>
        /// The key here is the integration record id, not the local order id that the PorPedido
        /// methods take.
        /// </summary>
        public SingleResponse<OrderIntegration> BuscarOrderIntegration(int codigoOrderIntegration)
        {
            try
            {
                var response = _integrationOrderDataService.SelectWithIncludes(codigoOrderIntegration);

                return response != null
                   ? new SingleResponse<OrderIntegration>(response)
                   : new SingleResponse<OrderIntegration>(false, "Não foi possível encontrar o pedido integrado.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<OrderIntegration>(ex);
            }
        }

        public SingleResponse<OrderIntegration> BuscarOrderIntegrationPorPedido(int idPedido)
        {
            try
            {
                // The same query that RetornaProvider uses, so both methods see the same order
                // together with its provider.
                var response = _integrationOrderDataService.SelectPorPedidoWithProvider(idPedido);
                return response != null
                   ? new SingleResponse<OrderIntegration>(response)
                   : new SingleResponse<OrderIntegration>(false, "Não foi possível encontrar o pedido integrado.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<OrderIntegration>(ex);
            }
        }

        public SingleResponse<OrderIntegration> BuscarOrderIntegrationPorPedidoItensErro(int idPedido)
        {
            try
            {
                // Uses the query variant that brings back the order's fault items, for screens
                // that review failed items.
                var response = _integrationOrderDataService.SelectPorPedidoWithFaultItems(idPedido);

                return response != null
                   ? new SingleResponse<OrderIntegration>(response)
                   : new SingleResponse<OrderIntegration>(false, "Não foi possível encontrar o pedido integrado.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<OrderIntegration>(ex);
            }
        }

        public SingleResponse<OrderShipping> SelectEntregaPorPedido(int codPedido)
        {
            try
            {
                // Reads from the shipping service, which is why its not-found message speaks of
                // the delivery rather than the order.
                var response = _shippingOrderDataService.SelectPorPedido(codPedido);

                return response != null
                   ? new SingleResponse<OrderShipping>(response)
                   : new SingleResponse<OrderShipping>(false, "Não foi possível encontrar a entrega integrada do pedido.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<OrderShipping>(ex);
            }
        }

        /// <summary>
        /// Copies provider name, document number and the order's external identifiers and flags
        /// into a flat view model.
        /// </summary>
        public SingleResponse<vmPedidoProvider> RetornaProvider(int idPedido)
        {
            try
            {
                vmPedidoProvider resposta = null;
                var pedido = _integrationOrderDataService.SelectPorPedidoWithProvider(idPedido);

                // A missing order is not turned into a failure here: the response is built around
                // a null view model, unlike the Buscar methods.
                if (pedido != null)
                {
                    resposta = new vmPedidoProvider
                    {
                        Provider = pedido.DELIVERYHUBPROVIDER.NAME,
                        CNPJ = pedido.DELIVERYHUBPROVIDER.DOCUMENTNUMBER,
                        MerchantId = pedido.MERCHANTID,
                        OriginalId = pedido.ORIGINALID,
                        DisplayId = pedido.DISPLAYID,
                        Cancelado = pedido.ISCANCELED,
                        PermiteEntrega = pedido.ISSHIPPABLE
                    };
                }

                return new SingleResponse<vmPedidoProvider>(resposta);


            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<vmPedidoProvider>(ex);
            }
        }

        public SingleResponse<StatusOrderIntegration> ObterPedidoStatus(int orderIntegrationId)
        {
            // Has no try/catch, so a failure in the status query is thrown instead of being
            // returned in the response.
            return new SingleResponse<StatusOrderIntegration>(_integrationOrderDataService.ObterUltimoPedidoStatus(orderIntegrationId));
        }

        public SingleResponse<ProviderInfo> SelecionarProvider(short id)
        {
            // Returns the settings service's own response object without adding logging or error
            // handling.
            return _appSettingsService.SelecionarProvider(id);
        }
        /// <summary>
        /// Nullable: null is whatever the settings service returns when it finds no such
        /// integration.
        /// </summary>
        public short? ObterCodigoDeliveryCustom() => _appSettingsService.ObterPrimeiraIntegracaoDeliveryCustom();

        public SingleResponse<short?> SalvarProvider(ProviderUpdateParam param)
        {
            return _appSettingsService.SalvarProvider(param);
        }

        public IExecutionResponse SalvarConfig(short providerId, AppSettingsModel model)
        {
            return _appSettingsService.SalvarConfig(providerId, model);
        }

        /// <summary>
        /// A false result from the data service becomes a failure with a message, and an exception
        /// is logged and then returned.
        /// </summary>
        public IExecutionResponse ResolverPedido(int orderIntegrationId)
        {
            try
            {
                if(_integrationOrderDataService.ResolverPedido(orderIntegrationId))
                {
                    return new ExecutionResponse();
                }
                return new ExecutionResponse(false, "Não foi possível alterar o status do pedido.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        public IExecutionResponse RevisarFaultItem(int idPedido, int faultItemId)
        {
            try
            {
                // Both the order id and the fault item id are passed, so the data service can tie
                // the item to that order.
                if (_integrationOrderDataService.RevisarFaultItem(idPedido, faultItemId))
                {
                    return new ExecutionResponse();
                }
                return new ExecutionResponse(false, "Não foi possível revisar o item.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Returns the raw boolean and lets exceptions propagate; callers get no message when this
        /// fails.
        /// </summary>
        public bool DesfazerAtendimentoPedido(int localOrderId, int orderIntegrationId)
        {
            return _integrationOrderDataService.DesfazerAtendimentoPedido(localOrderId, orderIntegrationId);
        }
    }
}
