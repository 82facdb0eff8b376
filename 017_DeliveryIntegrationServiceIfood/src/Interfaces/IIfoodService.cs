/*
 * Contract the service-layer routers call for the iFood integration, covering orders and their
 * cancellation, on-demand delivery and delivery-address changes, reviews, merchant interruptions
 * and opening hours, catalog management, handshake disputes and financial reconciliation. Order
 * calls mostly take either the local order id as an int or the OrderIntegration entity, while
 * catalog and merchant calls take the iFood merchant id as a string. Every method returns a Task;
 * the three repository getters at the end are plain properties.
 */
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services.Auxiliar;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Catalogo;
using DeliveryIntegration.Domain.Models.Financial;
using DeliveryIntegration.Domain.Models.Handshake;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// iFood integration as the routers of the service layer use it.
    /// </summary>
    public interface IIfoodService
    {
        /// <summary>
        /// The delivery-address group (accept, confirm, reject, request) identifies the order only
        /// by its local id.
        /// </summary>
        Task<Boolean> AceitarAlteracaoEnderecoEntrega(int localOrderId);
        /// <summary>
        /// Unlike its neighbours, this takes an order integration id rather than a local order id.
        /// </summary>
        Task<Boolean> CancelarEntregador(int orderIntegrationId);
        Task<Boolean> ConfirmarEnderecoUsuario(int localOrderId);
        Task<Boolean> RejeitarAlteracaoEnderecoEntrega(int localOrderId);
        Task<Boolean> SolicitarAlteracaoEnderecoEntrega(int localOrderId, EnderecoEntrega enderecoEntrega);
        Task<Domain.Models.Reviews.AvaliacaoModel> ObterDetalheAvaliacao(string idAvaliacao);
        /// <summary>
        /// Reviews are paged by page number and page size within a date range for one merchant;
        /// ObterResumoAvaliacoes below takes no merchant id at all.
        /// </summary>
        Task<Domain.Models.Reviews.AvaliacoesModel> ObterAvaliacoes(int paginaAtual, int itensPorPagina, DateTime dataInicial, DateTime dataFinal, string merchantId);
        Task<Domain.Models.Reviews.RespostaAvaliacaoResponseModel> ResponderAvaliacao(string idAvaliacao, string resposta);
        Task<Domain.Models.Reviews.ResumoAvaliacoesModel> ObterResumoAvaliacoes();
        /// <summary>
        /// Returns the same EnderecoEntrega type that SolicitarAlteracaoEnderecoEntrega takes, so a
        /// read address can be passed back as a change request.
        /// </summary>
        Task<EnderecoEntrega> ObterDadosEnderecoEntrega(int localOrderId, Boolean isEnderecoAnterior);
        Task<EntregaSeguraModel> ObterEntregaSegura(int localOrderId);
        Task<FullItemModel> CreateOrUpdateAnItem(string merchantId, FullItemModel fullItem);
        Task<FullItemModel> GetItemFlat(string merchantId, string itemId);
        Task<GetCategoryItemsModel> ListItensByCategories(string merchantId, string categoryId);
        Task<GetCategoryModel> GetCategory(string merchantId, string catalogId, string categoryId);
        Task<GetOpeningHoursModel> ListarHorariosDeAbertura(string merchantId);
        /// <summary>
        /// Handshake dispute calls take the dispute parameters plus, for a proposal or a rejection,
        /// the body to send; AceitarDisputa further down takes the parameters alone.
        /// </summary>
        Task<HandshakePlatformCreatedModel> EnviarUmaProposta(IntegrationServiceParametersHandshake integrationServiceParameters, HandshakePlatformAlternativeModel handshakePlatformAlternativeModel);
        Task<HandshakePlatformCreatedModel> RejeitarDisputa(IntegrationServiceParametersHandshake integrationServiceParameters, HandshakePlatformRejectModel handshakePlatformRejectModel);
        Task<IList<GetCatalogModel>> ListCatalogs(string merchantId);
        Task<IList<GetCategoryModel>> ListCategories(string merchantId, string catalogId);
        Task<IList<MerchantInterruptionModel>> ListarInterrupcoes(string merchantId);
        Task<IList<OptionGroupModel>> ListOptionGroups(string merchantId);
        /// <summary>
        /// Delivery availability comes in two overloads, one by latitude and longitude and one by
        /// local order id, both returning LiberacaoDeliveryModel.
        /// </summary>
        Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(double latitude, double longitude);
        Task<LiberacaoDeliveryModel> ObterLiberacaoDelivery(int localOrderId);
        Task<List<CancellationType>> ListaCodigosCancelamentos(OrderIntegration orderIntegration);
        Task<List<LojaModel>> ObterLojas();
        /// <summary>
        /// These two return a ListResponse wrapper, are the only members named with the Async
        /// suffix and take no merchant id.
        /// </summary>
        Task<ListResponse<EventoModel>> ReceberEventosAsync();
        Task<ListResponse<LojaStatusModel>> ObterStatusLojaAsync();
        Task<LojaModel> ObterLoja(string merchantId);
        Task<MerchantInterruptionModel> CriarInterrupcao(string merchantId, string description, DateTime start, DateTime end);
        Task<PostCategoryModel> CreateCategory(string merchantId, string catalogId, PostCategoryModel category);
        Task<PostCategoryModel> EditCategory(string merchantId, string catalogId, string categoryId, PostCategoryModel category);
        Task<PostProductModel> CreateProduct(string merchantId, PostProductModel product);
        Task<PostProductModel> EditProduct(string merchantId, string productId, PostProductModel product);
        Task<PostProductModel> GetProductById(string merchantId, string productId);
        Task<ProductListModel> ListProducts(string merchantId, int limit, int page);
        Task<PutOpeningHoursModel> CriarHorariosDeAbertura(string merchantId, PutOpeningHoursModel putOpeningHours);
        Task<RastreamentoPedidoResponseModel> RastrearPedido(int localOrderId);
        /// <summary>
        /// Both delivery requests take a LogSobDemandaModel alongside the request;
        /// SolicitarEntregador also takes the local user and the payment form.
        /// </summary>
        Task<RetornoSolicitacaoDeliveryModel> EnviarPedidoDelivery(PedidoEntregaModel order, LogSobDemandaModel log);
        Task<RetornoSolicitacaoDeliveryModel> SolicitarEntregador(int localOrderId, int localUserId, FormaPagamentoEntrega formaPagamento, LogSobDemandaModel log);
        Task<bool> AceitarCancelamentoPedido(OrderIntegration orderIntegration);
        Task<bool> AlterarStatusPedido(OrderStatus status, OrderIntegration orderIntegration);
        Task<bool> AutorizarTokenAcesso(string authorizationCode);
        /// <summary>
        /// Confirmation takes a nullable local order id, the acting local user and a machine
        /// string; the other order-status calls need only the OrderIntegration.
        /// </summary>
        Task<bool> ConfirmarPedido(OrderIntegration orderIntegration, int? orderLocalId, int localUserId, string machine);
        Task<bool> ExcluirInterrupcao(string merchantId, string interruptionId);
        Task<bool> InformarInicioPreparoPedido(OrderIntegration orderIntegration);
        Task<bool> NegarCancelamentoPedido(OrderIntegration orderIntegration);
        /// <summary>
        /// The cancellation type is a plain int here, paired with free-text motivo.
        /// </summary>
        Task<bool> SolicitarCancelamentoPedido(OrderIntegration orderIntegration, int tipoCancelamento, string motivo);
        Task<string> CheckVersion(string merchantId);
        /// <summary>
        /// Delete and version calls report their outcome as a raw string.
        /// </summary>
        Task<string> DeleteCategory(string merchantId, string categoryId);
        Task<string> DeleteItem(string merchantId, string categoryId, string productId);
        Task<string> DeleteOption(string merchantId, string optionGroupId, string productId);
        Task<string> DeleteOptionGroup(string merchantId, string optionGroupId);
        Task<string> DeleteProduct(string merchantId, string productId);
        Task<string> GetTheStockOfProductForGivenOwnerId(string merchantId, string productId);
        Task<string> SolicitarUrlCodigoVinculo();
        Task<HandshakePlatformCreatedModel> AceitarDisputa(IntegrationServiceParametersHandshake integrationServiceParameters);
        /// <summary>
        /// Batch lookups and catalog version changes all return BatchFollowUpModel; the lookup
        /// names its batch by batchId.
        /// </summary>
        Task<BatchFollowUpModel> ListBatchOperationResults(string merchantId, string batchId);
        Task<BatchFollowUpModel> UpgradeCatalogVersionToV2(string merchantId);
        Task<BatchFollowUpModel> DowngradeCatalogVersionToV1(string merchantId);
        Task<string> EditTheTheExternalCodeOfItemAndItsExtensions(string merchantId, string itemId, PatchItemExternalCodeModel item);
        Task<string> UpdateOptionExternalCode(string merchantId, PatchOptionExternalCodeModel option);
        /// <summary>
        /// Financial queries pass every date bound as a string, so the caller supplies them already
        /// formatted.
        /// </summary>
        Task<IList<ExternalConciliationSaleModel>> GetSalesByMerchant(string merchantId, string periodId, string beginLastProcessingDate, string endLastProcessingDate, string beginOrderDate, string endOrderDate);
        Task<ListTransferModel> GetSettlementsByMerchant(string merchantId, string beginPaymentDate, string endPaymentDate, string beginCalculationDate, string endCalculationDate);
        /// <summary>
        /// Repository getters expose the stores behind orders, cancellations and hub configuration;
        /// they are properties, not async calls.
        /// </summary>
        IOrderIntegrationRepositorio GetOrderIntegrationRepositorio { get; }
        IOrderIntegrationCancellationRepositorio GetOrderIntegrationCancellationRepositorio { get; }
        IDeliveryHubConfigRepositorio GetDeliveryHubConfigRepositorio { get; }
    }
}
