/*
 * Wraps the delivery integration services behind the methods that the online-order screens call
 * for events, order confirmation, status changes, cancellation, store status, courier requests,
 * tracking and reviews. The constructor creates each service once from a factory. Most methods
 * forward to one service and return its result unchanged, and several of them fix the provider to
 * iFood whatever the caller passes. Settings are read and written per provider id through the app
 * settings service, and the iFood merchant id string stored there drives the review lookups. Only
 * the cancellation request turns exceptions into failed responses; in every other method they
 * reach the caller.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.PedidoOnline.Modelos;
using DeliveryIntegration.Domain;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Service;
using DeliveryIntegration.Service.Ifood.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Interfaces.Services.IntegrationOrder;
using DeliveryIntegration.Domain.Models.Reviews;

namespace Consumer.Services.PedidoOnline
{
    public class DeliveryHubService
    {
        private readonly ILogger _logger;
        readonly IAppSettingsService _appSettingsService;
        readonly IIntegrationOrderService _integrationOrderService;
        readonly IShippingOrderService _shippingOrderService;
        readonly IIfoodService _ifoodService;
        readonly IIntegrationMerchantService _integrationMerchantService;
        readonly IIntegrationReviewsService _integrationReviewsService;

        /// <summary>
        /// The logger is stored as given, and the factory is asked for each of the six services in
        /// turn, so each instance holds its own service objects for its whole lifetime.
        /// </summary>
        public DeliveryHubService(ILogger logger, IDHServiceFactory factory)
        {
            _logger = logger;
            _appSettingsService = factory.CreateAppSettingsService();
            _integrationOrderService = factory.CreateIntegrationOrderService();
            _ifoodService = factory.CreateIfoodService();
            _integrationMerchantService = factory.CreateIntegrationMerchantService();
            _shippingOrderService = factory.CreateShippingOrderService();
            _integrationReviewsService = factory.CreateIntegrationReviewsService();
        }

        /// <summary>
        /// Returns null rather than an empty list when the token check fails, so callers must test
        /// for null. Only provider id 4 is checked, by looking for an access token in its
        /// IfoodConfig; any other id goes straight to the order service.
        /// </summary>
        internal async Task<List<DeliveryIntegration.Domain.Models.EventoModel>> ReceberEventos(short providerId)
        {
            List<DeliveryIntegration.Domain.Models.EventoModel> listaEventos = null;

            if (providerId == 4 && string.IsNullOrEmpty(_appSettingsService.Ler(providerId).IfoodConfig.AccessToken))
            {
                _logger?.WriteInfo("Token ifood não disponível");
                return listaEventos;
            }

            listaEventos = await _integrationOrderService.ReceberEventos(providerId);

            return listaEventos;
        }
        /// <summary>
        /// Overwrites the stored iFood merchant id string with the argument as given, then saves
        /// the whole config back. ObterAvaliacao later splits this value on commas and makes one
        /// review request per entry.
        /// </summary>
        internal void SalvarMerchants(string MerchantsIds)
        {
            DeliveryIntegration.Domain.Models.AppSettingsModel config = _appSettingsService.Ler((short)OrderOriginProvider.Ifood);

            config.IfoodConfig.MerchantsIds = MerchantsIds;

            _appSettingsService.SalvarConfig((short)OrderOriginProvider.Ifood, config);
        }

        /// <summary>
        /// Only iFood produces a link; every other provider returns null without calling any
        /// service.
        /// </summary>
        internal async Task<string> SolicitarLinkIntegracao(OrderOriginProvider app)
        {
            if (app == OrderOriginProvider.Ifood)
            {
                return await _ifoodService.SolicitarUrlCodigoVinculo();
            }

            return null;
        }

        /// <summary>
        /// The int provider id is compared with the enum value, and any other provider returns
        /// false without a call.
        /// </summary>
        public async Task<bool> AutorizarTokenAcesso(int providerId, string authorizationCode)
        {
            var sucesso = false;
            if (providerId == (int)OrderOriginProvider.Ifood)
            {
                sucesso = await _ifoodService.AutorizarTokenAcesso(authorizationCode);
            }
            return sucesso;
        }

        /// <summary>
        /// Only the success flag is copied from the order service's response, so any other data in
        /// that response is not passed on to the caller.
        /// </summary>
        internal async Task<IExecutionResponse> ConfirmarPedido(int orderIntegrationId, int? orderLocalId, int localUserId, string machine)
        {
            var result = new ExecutionResponse { Success = false };

            var sucesso = await _integrationOrderService.ConfirmarPedido(orderIntegrationId, orderLocalId, localUserId, machine);
            if (sucesso.Success)
            {
                result.Success = true;
            }

            return result;
        }

        /// <summary>
        /// Solicita o cancelamento de um pedido, caso o mesmo tenha sido 
        /// cancelado em outro canal que não o DELIVERY.
        /// </summary>
        /// <param name="orderIntegrationId">Id do Delivery Integration</param>
        public async Task<IExecutionResponse> SolicitarCancelamentoPedidoAsync(int orderIntegrationId, CancelamentoPedidoParam param)
        {
            // The caller's reason and cancellation type are copied into the integration's own
            // parameter type. A null param throws here, inside the try, so the general handler
            // below catches it.
            try
            {
                var p = new SolicitacaoCancelamentoParam
                {
                    Motivo = param.Motivo,
                    Tipo = param.TipoCancelamento
                };

                bool sucesso = await _integrationOrderService.SolicitarCancelamentoPedido(orderIntegrationId, p);

                if (sucesso)
                {
                    return new ExecutionResponse(true, "Cancelamento solicitado com sucesso.");
                }

                return new ExecutionResponse(false, $"Não foi possível efetuar o cancelamento.");
            }
            catch (HttpRequestException hre)
            {
                _logger.WriteException(hre);
                return new ExecutionResponse(false, $"Erro na requisição HTTP ao solicitar o cancelamento do pedido. Verifique sua internet e tente novamente mais tarde.");
            }
            catch (TimeoutException te)
            {
                _logger.WriteException(te);
                return new ExecutionResponse(false, $"Tempo de espera foi excedido ao solicitar o cancelamento do pedido. Verifique sua internet e tente novamente mais tarde.");
            }
            catch (OperationCanceledException oce)
            {
                // TaskCanceledException derives from OperationCanceledException, so a cancelled
                // task ends here with its own message, not in the general handler.
                _logger.WriteException(oce);
                return new ExecutionResponse(false, $"Task foi cancelada ao solicitar o cancelamento do pedido. Tente novamente mais tarde.");
            }
            catch (Exception ex)
            {
                // Any other exception is logged and passed whole into the failed response.
                _logger.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Solicita a mudança de status de pedidos.
        /// Servirá para: Marcar como pronto para entrega], Cancelar, Saiu Para Entrega e para Entregue 
        /// (Caso o parceiro não seja mais Ifood).
        /// NÃO COLOCAR aqui a lógica de marcar o pedido como pronto.
        /// Quando o pedido passa para tal estado, é chamado o evento READY_TO_PICKUP,
        /// o qual será interpretado e exibido para o usuário.
        /// </summary>
        internal async Task<IExecutionResponse> AlterarStatusPedido(OrderStatus status, int orderIntegrationId)
        {
            // The service's boolean becomes a response with a fixed message. There is no exception
            // handling, so network errors reach the caller.
            bool sucesso = await _integrationOrderService.AlterarStatusPedido(status, orderIntegrationId);

            if (sucesso)
            {
                return new ExecutionResponse(true, "Status alterado.");
            }

            return new ExecutionResponse(false, $"Não foi possível efetuar a mudança de status.");
        }

        internal async Task<ListResponse<DeliveryIntegration.Domain.Models.LojaStatusModel>> ObterStatusLojaAsync(OrderOriginProvider app)
        {
            return await _integrationMerchantService.ObterStatusLoja(app);
        }

        internal async Task<List<DeliveryIntegration.Domain.Models.LojaModel>> ObterLojas(OrderOriginProvider app)
        {
            // A null Model gives null, not an empty list. The awaited response itself is used
            // without a null check.
            return (await _integrationMerchantService.ObterLojas(app)).Model?.ToList();
        }

        internal async Task<IExecutionResponse> VincularLojaAsync(OrderOriginProvider app)
        {
            return await _integrationMerchantService.VincularLojaAsync(app);
        }

        internal async Task<IExecutionResponse> AlterarStatusLojaAsync(OrderOriginProvider app, bool online)
        {
            return await _integrationMerchantService.AlterarStatusLojaAsync(app, online);
        }

        /// <summary>
        /// Lista motivos de cancelamentos. 
        /// </summary>
        /// <param name="orderIntegrationId"> Obrigatório para validar o pedido recebido. Ao informar Lista de códigos será apenas para mostrar</param>
        internal async Task<List<DeliveryIntegration.Domain.Models.CancellationType>> ListaCodigosCancelamentos(int orderIntegrationId)
        {
            return await _integrationOrderService.ListaCodigosCancelamentos(orderIntegrationId);
        }

        /// <summary>
        /// O restaurante deverá validar se aquele pedido apresenta as condições necessárias para solicitar o entregador,
        /// como, por exemplo, se o pagamento já foi aprovado.
        /// </summary>
        internal async Task<DeliveryIntegration.Domain.Models.LiberacaoDeliveryModel> ObterLiberacaoDelivery(double latitude, double longitude)
        {
            // Both overloads fix the provider to iFood. This one checks release by coordinates,
            // and the next one by local order id.
            return await _integrationOrderService.ObterLiberacaoDelivery(OrderOriginProvider.Ifood, latitude, longitude);
        }

        /// <summary>
        /// O restaurante deverá validar se aquele pedido apresenta as condições necessárias para solicitar o entregador,
        /// como, por exemplo, se o pagamento já foi aprovado.
        /// </summary>
        internal async Task<DeliveryIntegration.Domain.Models.LiberacaoDeliveryModel> ObterLiberacaoDelivery(int localOrderId)
        {
            return await _integrationOrderService.ObterLiberacaoDelivery(OrderOriginProvider.Ifood, localOrderId);
        }

        /// <summary>
        /// Solicitação de entrega. Método para utilização da funcionalidade Entregar por Nós da Ifood.
        /// </summary>
        internal async Task<DeliveryIntegration.Domain.Models.RetornoSolicitacaoDeliveryModel> SolicitarEntregaDelivery(DeliveryIntegration.Domain.Models.PedidoEntregaModel order, DeliveryIntegration.Domain.Models.LogSobDemandaModel log)
        {
            // The provider is always iFood here. The order and the log model are passed through
            // unchanged.
            return await _integrationOrderService.SolicitarEntregaDelivery(OrderOriginProvider.Ifood, order, log);
        }

        internal async Task<DeliveryIntegration.Domain.Models.RetornoSolicitacaoDeliveryModel> SolicitarEntregador(int localOrderId, int localUserId, DeliveryIntegration.Domain.Models.FormaPagamentoEntrega formaPagamento, DeliveryIntegration.Domain.Models.LogSobDemandaModel log)
        {
            return await _integrationOrderService.SolicitarEntregador(OrderOriginProvider.Ifood, localOrderId, localUserId, formaPagamento, log);
        }

        internal async Task<ExecutionResponse> CancelarEntregador(int orderIntegrationId)
        {
            var result = new ExecutionResponse { Success = false };

            // The service's boolean is the only thing copied into the response; no message is set
            // on success or failure.
            result.Success = await _integrationOrderService.CancelarEntregador(OrderOriginProvider.Ifood, orderIntegrationId);

            return result;
        }

        internal async Task<DeliveryIntegration.Domain.Models.RastreamentoPedidoResponseModel> ObterRastreamentoEntrega(int localOrderId)
        {
            // Tracking always goes to iFood, keyed by the local order id, not the integration id.
            return await _integrationOrderService.RastrearPedido(OrderOriginProvider.Ifood, localOrderId);
        }

        internal async Task<List<AvaliacoesModel>> ObterAvaliacao(OrderOriginProvider provider, DateTime dataInicial, DateTime dataFinal, int quantidade)
        {
            var avaliacoesReturn = new List<AvaliacoesModel>();
            // Merchant ids always come from the iFood settings, even when another provider is
            // passed; that provider only reaches the reviews call. A missing config, missing
            // IfoodConfig or missing id string gives an empty result.
            var merchants = _appSettingsService.Ler((short)OrderOriginProvider.Ifood)?.IfoodConfig?.MerchantsIds?.Split(',');
            // Merchants are queried one after another, with 1 and quantidade as the paging
            // arguments. Split does not trim, so "a,b" makes two calls for "a" and "b", while "a,
            // b" passes " b" with a leading space.
            foreach(var merchantId in merchants ?? new string[0])
            {
                avaliacoesReturn.Add(await _integrationReviewsService.ObterAvaliacoes(provider, 1, quantidade, dataInicial, dataFinal, merchantId));
            }

            return avaliacoesReturn;
        }
    }
}
