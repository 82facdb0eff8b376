/*
 * Factory contract that hands out one repository per Create method, with a connection string the
 * caller can read or set and a parameterless Initialize. The repositories span order-integration
 * records, catalog data for products, combos and wizards, customer, address and payment data, and
 * local orders with their items and payments.
 */
using DeliveryIntegration.Domain.Interfaces.Repositories;

namespace DeliveryIntegration.Domain.Interfaces
{
    public interface IDHRepositoryFactory
    {
        string ConnectionString { get; set; }

        void Initialize();

        /// <summary>
        /// Each repository created here that extends IBaseRepositorio is IDisposable, so the code
        /// that asks for it owns it and should dispose of it when done.
        /// </summary>
        IDeliveryHubConfigRepositorio CreateDeliveryHubConfigRepositorio();
        IDeliveryHubProviderRepositorio CreateDeliveryHubProviderRepositorio();
        IOrderIntegrationCancellationRepositorio CreateOrderIntegrationCancellationRepositorio();
        IOrderIntegrationEventsRepositorio CreateOrderIntegrationEventsRepositorio();
        IOrderIntegrationFaultItemRepositorio CreateOrderIntegrationFaultItemRepositorio();
        IOrderIntegrationJsonRepositorio CreateOrderIntegrationJsonRepositorio();
        IOrderIntegrationLocalLinkRepositorio CreateOrderIntegrationLocalLinkRepositorio();
        IOrderIntegrationRepositorio CreateOrderIntegrationRepositorio();
        IClienteIntegracaoRepositorio CreateClienteIntegracaoRepositorio();
        IContatoRepositorio CreateContatoRepositorio();
        IFormaPagamentoRepositorio CreateFormaPagamentoRepositorio();
        IFormaPagamentoPrazoRepositorio CreateFormaPagamentoPrazoRepositorio();
        IOperadoraCartaoRepositorio CreateOperadoraCartaoRepositorio();
        IEnderecoRepositorio CreateEnderecoRepositorio();
        IProdutoRepositorio CreateProdutoRepositorio();
        IProdutoDetalheRepositorio CreateProdutoDetalheRepositorio();
        IProdutoPersonalizadoRepositorio CreateProdutoPersonalizadoRepositorio();
        IProdutoTamanhoRepositorio CreateProdutoTamanhoRepositorio();
        IProdutoDetalheComplementoRepositorio CreateProdutoDetalheComplementoRepositorio();
        IEtiquetasRepositorio CreateEtiquetasRepositorio();
        IComboItemRepositorio CreateComboItemRepositorio();
        IComboItemOpcaoRepositorio CreateComboItemOpcaoRepositorio();
        IWizardRepositorio CreateWizardRepositorio();
        IWizardPerguntasRepositorio CreateWizardPerguntasRepositorio();
        IWizardOpcoesRepositorio CreateWizardOpcoesRepositorio();
        IProdutoDetalheWizardRepositorio CreateProdutoDetalheWizardRepositorio();
        /// <summary>
        /// Both offer SelectPorPedido, a lookup by local order id; IOrderShippingRepositorio can
        /// also find a row by order integration id.
        /// </summary>
        IOrderShippingRepositorio CreateOrderShippingRepositorio();
        IDeliveryRepositorio CreateDeliveryRepositorio();

        /// <summary>
        /// These serve the local order side; IPedidoItemRepositorio and IPagamentoRepositorio
        /// select rows by a local order id.
        /// </summary>
        IConfigRepositorio CreateConfigRepositorio();
        IPedidosRepositorio CreatePedidosRepositorio();
        IPedidoItemRepositorio CreatePedidoItemRepositorio();
        IPagamentoRepositorio CreatePagamentoRepositorio();

        IUnidadeComercializacaoRepositorio CreateUnidadeComercializacaoRepositorio();
    }
}
