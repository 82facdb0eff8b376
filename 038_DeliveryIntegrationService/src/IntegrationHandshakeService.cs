/*
 * Lists a provider's pending handshake (dispute) negotiations, answers them, and takes stale ones
 * out of the queue. ListarNegociacoesPendentes reads ORDERINTEGRATION rows in HandshakeRequested
 * and pairs each with the DETAILS JSON of its ORDERINTEGRATIONCANCELLATION row. Orders whose
 * events match their ORIGINALID are listed, and the rest go through
 * TentarAutoCurarNegociacaoIncompleta. AceitarDisputa, RejeitarDisputa and EnviarUmaProposta first
 * call GetIntegrationServiceParameters, which also fills the instance fields that
 * ObterHandshakeDispute and ObterHandshakeEvents return. They then call the iFood service for
 * iFood orders and set the order to HandshakeResponse. Those fields are rewritten on every such
 * call, so they only reflect the most recent lookup made on this instance.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Interfaces.Services.Auxiliar;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Handshake;
using DeliveryIntegration.Domain.Utils;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Ifood.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// _logger is not declared here and the class is not partial, so it is inherited from
    /// ServiceBase, which receives the logger in the constructor.
    /// </summary>
    public class IntegrationHandshakeService : ServiceBase, IIntegrationHandshakeService
    {
        private readonly IIfoodService _ifoodService;
        private readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        private readonly IOrderIntegrationCancellationRepositorio _orderIntegrationCancellationRepositorio;
        /// <summary>
        /// Set by each call to GetIntegrationServiceParameters and not read back anywhere in this
        /// class.
        /// </summary>
        private IntegrationServiceParametersHandshake integrationServiceParameters;
        /// <summary>
        /// Holds every event parsed from the last DETAILS read by GetIntegrationServiceParameters,
        /// including events whose OrderId belongs to other orders. It is null when that JSON could
        /// not be parsed.
        /// </summary>
        private IList<HandshakeEventModel> handshakeEventModels;
        /// <summary>
        /// Holds the dispute of the event matched in the last GetIntegrationServiceParameters call.
        /// ObterHandshakeDispute returns it.
        /// </summary>
        private HandshakeDisputeModel handshakeDisputeModel;

        /// <summary>
        /// Tempo mínimo que um pedido deve permanecer em Negociação (HandshakeRequested)
        /// sem detalhamento válido antes de ser considerado incompleto
        /// e curado automaticamente (marcando como UnableToGetEventResponse). Alinhado ao valor de <see cref="OrderIntegrationExtensions"/>.
        /// </summary>
        private static readonly TimeSpan IdadeMinimaParaAutoCura = OrderIntegrationExtensions.IdadeMinimaParaBaixaAutomatica;

        public IntegrationHandshakeService(ILogger logger,
                                           IIfoodService ifoodService) : base(logger)
        {
            _ifoodService = ifoodService;
            // Both repositories come from the iFood service rather than from injection, so this
            // class works on whatever data source that service exposes.
            _orderIntegrationRepositorio = _ifoodService.GetOrderIntegrationRepositorio;
            _orderIntegrationCancellationRepositorio = _ifoodService.GetOrderIntegrationCancellationRepositorio;
        }

        /// <summary>
        /// Desserializa o JSON de negociação (ORDERINTEGRATIONCANCELLATION.DETAILS) em uma lista de eventos.
        /// </summary>
        /// <returns>Lista de eventos, ou nulo quando o JSON é inválido.</returns>
        private IList<HandshakeEventModel> DesserializarEventosNegociacao(string details)
        {
            // Every exception is caught and turned into null, so callers treat malformed JSON the
            // same as a negotiation with no detail.
            try
            {
                return details.DeserializeToObject<List<HandshakeEventModel>>();
            }
            catch (Exception ex)
            {
                // Logged as an alert, not an exception, because a bad DETAILS value is handled as
                // an ordinary data condition and does not abort the caller.
                _logger?.WriteAlert($"Negociação com DETAILS inválido, tratada como sem detalhamento. {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Lista as negociações de Handshake (HandshakeRequested) do provedor informado, cruzando
        /// ORDERINTEGRATION (status da disputa) com ORDERINTEGRATIONCANCELLATION.DETAILS (detalhamento dos eventos,
        /// quando disponível) pelo ORDERINTEGRATIONID, e o evento com o pedido pelo ORIGINALID.
        /// </summary>
        /// <remarks>
        /// Casos tratados:
        /// 1. Negociação completa (existe detalhamento válido que referencia o ORIGINALID do pedido): é listada.
        /// 2. Negociação sem detalhamento válido: é executada a regra de <see cref="TentarAutoCurarNegociacaoIncompleta"/>.
        ///    Se o pedido for mais antigo que <see cref="IdadeMinimaParaAutoCura"/>, é marcado como
        ///    UnableToGetEventResponse e deixa de ser listado; caso contrário (ou se a autocura falhar), segue listado.
        /// </remarks>
        public List<OrderIntegration> ListarNegociacoesPendentes(short providerId)
        {
            try
            {
                //Lista APENAS as negociações de disputa do provedor informado (pré-filtrada no repositório).
                List<OrderIntegration> pedidos = _orderIntegrationRepositorio.SearchAllWithIncludes(
                                                x => x.PROVIDERORIGIN == providerId
                                                && x.STATUSORDER == StatusOrderIntegration.HandshakeRequested);

                // Returns an empty list instead of null, so callers can always iterate the result.
                if (pedidos == null || pedidos.Count == 0)
                    return pedidos ?? new List<OrderIntegration>();

                //Busca, em uma única consulta, os detalhamentos das negociações do provedor informado,
                //pareando cada OrderIntegrationCancellation com seu próprio OrderIntegration por ORDERINTEGRATIONID.
                var ids = pedidos.Select(x => x.ID).ToList();

                // One query covers all the ids. ToList runs it before GroupBy, so the grouping
                // happens in memory. When several cancellation rows share an ORDERINTEGRATIONID,
                // only the DETAILS of the first row returned is kept. For example, ids [10, 11]
                // with two rows for 10 and none for 11 give a dictionary holding only key 10.
                var detalhamentosPorNegociacao = _orderIntegrationCancellationRepositorio
                                                .SearchAll(x => ids.Contains(x.ORDERINTEGRATIONID))
                                                .ToList()
                                                .GroupBy(x => x.ORDERINTEGRATIONID)
                                                .ToDictionary(g => g.Key, g => g.First().DETAILS);

                var pedidosComDetalhamento = new List<OrderIntegration>();

                foreach (var pedido in pedidos)
                {
                    // When an order has no cancellation row, TryGetValue leaves details null, and
                    // that order follows the same path as one with invalid JSON.
                    detalhamentosPorNegociacao.TryGetValue(pedido.ID, out var details);

                    //Desserialização unitária: JSON inválido (ou ausente) é tratado como sem detalhamento,
                    //sem impactar a negociação.
                    var eventos = DesserializarEventosNegociacao(details);

                    //Negociação completa - existe registro em ORDERINTEGRATIONCANCELLATION cujo
                    //DETAILS é válido E referencia este mesmo pedido pelo ORIGINALID.
                    var negociacaoCompleta = pedido.PossuiPayload() && eventos != null && eventos.Any(x => x.OrderId == pedido.ORIGINALID);

                    // All three conditions must hold. For example, an order with ORIGINALID "A"
                    // whose events only carry OrderId "B" is not complete and falls through to the
                    // auto-cure step.
                    if (negociacaoCompleta)
                    {
                        pedidosComDetalhamento.Add(pedido);
                        continue;
                    }

                    //Negociação ainda não detalhada: tenta a autocura. Caso não seja aplicável ou a execução falhe,
                    //o pedido segue listado em HandshakeRequested.
                    var dadosIncompletos = false;

                    // An auto-cure failure is logged and swallowed, so one bad order cannot abort
                    // the whole listing. In that case dadosIncompletos stays false and the order
                    // remains listed.
                    try
                    {
                        dadosIncompletos = TentarAutoCurarNegociacaoIncompleta(pedido.ID);
                    }
                    catch (Exception ex)
                    {
                        _logger?.WriteException(ex);
                    }

                    // An order is dropped only when auto-cure returned true, meaning its status
                    // was actually changed to UnableToGetEventResponse.
                    if (!dadosIncompletos)
                        pedidosComDetalhamento.Add(pedido);
                }

                return pedidosComDetalhamento;
            }
            catch (Exception ex)
            {
                // Repository failures outside the per-order loop are logged and rethrown to the
                // caller.
                _logger?.WriteException(ex);
                throw;
            }
        }

        private IntegrationServiceParametersHandshake GetIntegrationServiceParameters(int orderIntegrationId)
        {
            try
            {
                // Looks up the cancellation row by the ORDERINTEGRATION id. Its ORDERINTEGRATION
                // navigation then supplies ORIGINALID, PROVIDERORIGIN and MERCHANTID.
                var orderIntegration = _orderIntegrationCancellationRepositorio.SelectFirstOrDeFault(x => x.ORDERINTEGRATIONID == orderIntegrationId);

                if (orderIntegration == null)
                    throw new NegociacaoNaoEncontradaException(orderIntegrationId);

                //Mesmo motivo de ListarNegociacoesPendentes: o DETAILS pode ser inválido, resultando em nulo.
                handshakeEventModels = DesserializarEventosNegociacao(orderIntegration.DETAILS);

                // Selects the event whose OrderId equals the order's ORIGINALID. When the JSON was
                // invalid or nothing matches, the lookup yields null and the same not-found
                // exception is thrown as for a missing row.
                var handshakeDisputeModels = handshakeEventModels?.FirstOrDefault(x => x.OrderId == orderIntegration.ORDERINTEGRATION.ORIGINALID);

                if (handshakeDisputeModels == null)
                    throw new NegociacaoNaoEncontradaException(orderIntegrationId);

                // Kept in the field so ObterHandshakeDispute can return it after this call.
                handshakeDisputeModel = handshakeDisputeModels.HandshakeDisputeModel;

                // Only the first alternative's Id is passed on. When the dispute has no
                // alternatives, the id stays an empty string.
                var disputeAlternativeId = "";

                if (handshakeDisputeModel.AlternativesModel != null && handshakeDisputeModel.AlternativesModel.Count > 0)
                    disputeAlternativeId = handshakeDisputeModel.AlternativesModel.FirstOrDefault().Id;

                // PROVIDERORIGIN is cast to OrderOriginProvider, and the AceitarDisputa,
                // RejeitarDisputa and EnviarUmaProposta switches dispatch on that value.
                return new IntegrationServiceParametersHandshake((OrderOriginProvider)orderIntegration.ORDERINTEGRATION.PROVIDERORIGIN,
                                                                 orderIntegration.ORDERINTEGRATION.MERCHANTID,
                                                                 handshakeDisputeModel.DisputeId,
                                                                 disputeAlternativeId);
            }
            catch (Exception ex)
            {
                // Logged here and rethrown. The public callers log it again in their own catch
                // blocks.
                _logger?.WriteException(ex);
                throw;
            }
        }

        public async Task<IEnumerable<HandshakeModel>> ListarEventosHandshake(bool ListAll = false)
        {
            try
            {
                List<OrderIntegrationCancellation> orderIntegrations = null;

                // By default, only cancellation rows whose LASTSTATUS is HandshakeRequested are
                // loaded, without change tracking. With ListAll, the whole table is loaded
                // asynchronously.
                if (!ListAll)
                    orderIntegrations = _orderIntegrationCancellationRepositorio.SearchAll(x => x.LASTSTATUS == CancellationOrderIntegrationStatus.HandshakeRequested)
                                                                                .AsNoTracking()
                                                                                .ToList();
                else
                    orderIntegrations = await _orderIntegrationCancellationRepositorio.SelectAll()
                                                                                      .ToListAsync();


                // Each row is turned into a HandshakeModel through an explicit conversion from
                // OrderIntegrationCancellation.
                return orderIntegrations.ConvertAll(x => (HandshakeModel)x);

            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        public async Task<HandshakePlatformCreatedModel> AceitarDisputa(int orderIntegrationId)
        {
            HandshakePlatformCreatedModel handshakePlatformCreatedModel = null;

            try
            {

                // Besides returning the parameters, this call overwrites handshakeEventModels and
                // handshakeDisputeModel. It throws NegociacaoNaoEncontradaException when the
                // negotiation or its matching event is missing.
                integrationServiceParameters = GetIntegrationServiceParameters(orderIntegrationId);

                // Only iFood reaches a platform call. Every other case leaves the result null, yet
                // the status update below still runs.
                switch ((OrderOriginProvider)integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        handshakePlatformCreatedModel = await _ifoodService.AceitarDisputa(integrationServiceParameters);
                        break;
                    case OrderOriginProvider.Didi:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                    case OrderOriginProvider.CustomApi:
                        break;
                    default:
                        break;
                }

                // Runs only after the platform call returned without throwing. If any earlier step
                // throws, the order keeps its current status.
                UpdateOrderIntegrationStatus(orderIntegrationId, StatusOrderIntegration.HandshakeResponse);

                return handshakePlatformCreatedModel;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                // Errors are returned, not thrown. The exception message is parsed as a
                // HandshakePlatformCreatedModel when it holds such JSON; otherwise it is wrapped
                // in Message. A not-found negotiation therefore comes back as a model carrying
                // that exception's message.
                handshakePlatformCreatedModel = TentarDeserializarHandshakePlatformCreatedModel(ex.Message);
                return handshakePlatformCreatedModel;
            }
        }

        public async Task<HandshakePlatformCreatedModel> RejeitarDisputa(int orderIntegrationId, HandshakePlatformRejectModel handshakePlatformRejectModel)
        {
            HandshakePlatformCreatedModel handshakePlatformCreatedModel = null;

            try
            {
                // Same flow as AceitarDisputa, but the caller's reject payload is forwarded to the
                // iFood service.
                integrationServiceParameters = GetIntegrationServiceParameters(orderIntegrationId);

                switch ((OrderOriginProvider)integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        handshakePlatformCreatedModel = await _ifoodService.RejeitarDisputa(integrationServiceParameters, handshakePlatformRejectModel);
                        break;
                    case OrderOriginProvider.Didi:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                    case OrderOriginProvider.CustomApi:
                        break;
                    default:
                        break;
                }

                // After a successful rejection, the order is set to the same HandshakeResponse
                // status used for acceptance.
                UpdateOrderIntegrationStatus(orderIntegrationId, StatusOrderIntegration.HandshakeResponse);

                return handshakePlatformCreatedModel;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                // Failures are returned as a model, never thrown, following the same rule as
                // AceitarDisputa.
                handshakePlatformCreatedModel = TentarDeserializarHandshakePlatformCreatedModel(ex.Message);
                return handshakePlatformCreatedModel;
            }
        }

        public async Task<HandshakePlatformCreatedModel> EnviarUmaProposta(int orderIntegrationId, HandshakePlatformAlternativeModel handshakePlatformAlternativeModel)
        {
            HandshakePlatformCreatedModel handshakePlatformCreatedModel = null;

            try
            {
                // Same flow as AceitarDisputa; the caller's alternative proposal is forwarded
                // along with the looked-up parameters.
                integrationServiceParameters = GetIntegrationServiceParameters(orderIntegrationId);

                switch ((OrderOriginProvider)integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        handshakePlatformCreatedModel = await _ifoodService.EnviarUmaProposta(integrationServiceParameters, handshakePlatformAlternativeModel);
                        break;
                    case OrderOriginProvider.Didi: 
                        break;
                    case OrderOriginProvider.Keeta: 
                        break;
                    case OrderOriginProvider.OpenDelivery: 
                        break;
                    case OrderOriginProvider.CustomApi:
                        break;
                    default: 
                        break;
                }

                // A counter-proposal also moves the order to HandshakeResponse, so it leaves the
                // pending HandshakeRequested list as well.
                UpdateOrderIntegrationStatus(orderIntegrationId, StatusOrderIntegration.HandshakeResponse);

                return handshakePlatformCreatedModel;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                handshakePlatformCreatedModel = TentarDeserializarHandshakePlatformCreatedModel(ex.Message);
                return handshakePlatformCreatedModel;
            }
        }

        public HandshakeDisputeModel ObterHandshakeDispute(int orderIntegrationId)
        {
            try
            {
                // Called only for its side effect of filling handshakeDisputeModel. The returned
                // parameters are not used here.
                integrationServiceParameters = GetIntegrationServiceParameters(orderIntegrationId);

                return handshakeDisputeModel;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        public IList<HandshakeEventModel> ObterHandshakeEvents(int orderIntegrationId)
        {
            try
            {
                integrationServiceParameters = GetIntegrationServiceParameters(orderIntegrationId);

                // Returns the full parsed event list without filtering by this order's ORIGINALID.
                return handshakeEventModels;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        public void UpdateOrderIntegrationStatus(int orderIntegrationId, StatusOrderIntegration statusOrderIntegration)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ID == orderIntegrationId);

                // A missing row is ignored without error.
                if (orderIntegration is not null)
                {
                    orderIntegration.STATUSORDER = statusOrderIntegration;
                    // Stamps local time. TentarAutoCurarNegociacaoIncompleta measures an order's
                    // age from this value, so every status change restarts that clock.
                    orderIntegration.UPDATEDAT = DateTime.Now;

                    _orderIntegrationRepositorio.Update(orderIntegration);
                }
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        public StatusOrderIntegration GetStatusOrderIntegration(int orderIntegrationId)
        {
            try
            {
                var orderIntegration = _orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ID == orderIntegrationId);

                // Unlike UpdateOrderIntegrationStatus, a missing row here is an error.
                if (orderIntegration is null)
                    throw new Exception($"Não foi possivel encontrar o pedido/OrderId {orderIntegrationId} em ORDERINTEGRATION ");


                return (StatusOrderIntegration)orderIntegration.STATUSORDER;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Identifica e trata uma negociação (ORDERINTEGRATION em HandshakeRequested) que nunca foi detalhada.
        /// Complemento ao fluxo do <see cref="ListarNegociacoesPendentes"/> ao tratar os casos de falha.
        /// Após o tempo mínimo (<see cref="IdadeMinimaParaAutoCura"/>), o pedido é marcado como
        /// <see cref="StatusOrderIntegration.UnableToGetEventResponse"/>, saindo da fila de negociação.
        /// </summary>
        /// <param name="orderIntegrationId">Id na tabela ORDERINTEGRATION.</param>
        /// <returns>
        /// True quando o pedido foi identificado como incompleto e, de fato, curado (alterado para
        /// <see cref="StatusOrderIntegration.UnableToGetEventResponse"/>); False quando não aplicável.
        /// </returns>
        public bool TentarAutoCurarNegociacaoIncompleta(int orderIntegrationId)
        {
            try
            {
                // The row is re-read, so its status and UPDATEDAT are checked as stored rather
                // than as seen by the caller's earlier query.
                var orderIntegration = _orderIntegrationRepositorio.SelectFirstOrDeFault(x => x.ID == orderIntegrationId);

                //Apenas pedidos presos em HandshakeRequested são candidatos à cura automática.
                if (orderIntegration == null || orderIntegration.STATUSORDER != StatusOrderIntegration.HandshakeRequested)
                    return false;

                //Aguarda o tempo mínimo antes de atuar, evitando conflito com gravações ainda em processamento.
                if (orderIntegration.UPDATEDAT == null || (DateTime.Now - orderIntegration.UPDATEDAT.Value) < IdadeMinimaParaAutoCura)
                    return false;

                // Logged as an error, with the minimum age in minutes and the method's full name
                // passed as the source.
                _logger?.WriteError($"OrderIntegrationId {orderIntegrationId} está em HandshakeRequested há mais de {IdadeMinimaParaAutoCura.TotalMinutes} min sem registro em ORDERINTEGRATIONCANCELLATION. Marcando como UnableToGetEventResponse para remover da fila de negociação.", null, "DeliveryIntegration.Service.IntegrationHandshakeService.TentarAutoCurarNegociacaoIncompleta");

                //Marca o pedido com um status terminal de negociação: ele deixa de constar
                //em "negociações pendentes".
                UpdateOrderIntegrationStatus(orderIntegrationId, StatusOrderIntegration.UnableToGetEventResponse);
                // True tells ListarNegociacoesPendentes to leave this order out of the pending
                // list.
                return true;
            }
            catch (Exception ex)
            {
                // Logged and rethrown. ListarNegociacoesPendentes catches it and keeps the order
                // listed.
                _logger?.WriteException(ex);

                throw;
            }
        }

        /// <summary>
        /// Static and independent of instance state. It only turns an exception message into a
        /// response model.
        /// </summary>
        private static HandshakePlatformCreatedModel TentarDeserializarHandshakePlatformCreatedModel(string mensagem)
        {
            try
            {
                return mensagem.DeserializeToObject<HandshakePlatformCreatedModel>();
            }
            catch
            {
                // When the message is not valid JSON for this model, the raw text is kept in
                // Message so the caller still sees the error.
                return new HandshakePlatformCreatedModel { Message = mensagem };
            }
        }
    }
}
