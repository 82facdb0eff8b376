/*
 * Builds a catalog service base that holds a fixed set of repositories, all obtained from an
 * IDHRepositoryFactory when the object is constructed. The constructor is the only place the
 * fields are set, so every repository exists from construction onward and stays the same for the
 * instance's lifetime.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Service.Ifood.Interfaces;

namespace DeliveryIntegration.Service
{
    public class BaseConsumerCatalogService : IBaseConsumerCatalogService
    {
        #region Repositórios
        /// <summary>
        /// Public readonly means any code holding the instance can read these repositories, but
        /// none can replace them after the constructor finishes.
        /// </summary>
        public readonly IProdutoRepositorio _produtoRepositorio;
        public readonly IProdutoDetalheRepositorio _produtoDetalheRepositorio;
        public readonly IProdutoPersonalizadoRepositorio _produtoPersonalizadoRepositorio;
        public readonly IProdutoTamanhoRepositorio _produtoTamanhoRepositorio;
        public readonly IProdutoDetalheComplementoRepositorio _produtoDetalheComplementoRepositorio;
        public readonly IEtiquetasRepositorio _etiquetasRepositorio;
        public readonly IComboItemRepositorio _comboItemRepositorio;
        public readonly IComboItemOpcaoRepositorio _comboItemOpcaoRepositorio;
        public readonly IWizardRepositorio _wizardRepositorio;
        public readonly IWizardPerguntasRepositorio _wizardPerguntasRepositorio;
        public readonly IWizardOpcoesRepositorio _wizardOpcoesRepositorio;
        public readonly IProdutoDetalheWizardRepositorio _produtoDetalheWizardRepositorio;
        #endregion

        /// <summary>
        /// Makes exactly one factory call per field, in field order. If any factory call throws,
        /// the exception leaves the constructor and no instance is produced. The factory decides
        /// whether repositories are shared or new.
        /// </summary>
        public BaseConsumerCatalogService(ILogger logger, IDHRepositoryFactory repFactory)
        {
            _produtoRepositorio = repFactory.CreateProdutoRepositorio();
            _produtoDetalheRepositorio = repFactory.CreateProdutoDetalheRepositorio();
            _produtoPersonalizadoRepositorio = repFactory.CreateProdutoPersonalizadoRepositorio();
            _produtoTamanhoRepositorio = repFactory.CreateProdutoTamanhoRepositorio();
            _produtoDetalheComplementoRepositorio = repFactory.CreateProdutoDetalheComplementoRepositorio();
            _etiquetasRepositorio = repFactory.CreateEtiquetasRepositorio();
            _comboItemRepositorio = repFactory.CreateComboItemRepositorio();
            _comboItemOpcaoRepositorio = repFactory.CreateComboItemOpcaoRepositorio();
            // The three Wizard repositories are paired with _produtoDetalheWizardRepositorio
            // below.
            _wizardRepositorio = repFactory.CreateWizardRepositorio();
            _wizardPerguntasRepositorio = repFactory.CreateWizardPerguntasRepositorio();
            _wizardOpcoesRepositorio = repFactory.CreateWizardOpcoesRepositorio();
            _produtoDetalheWizardRepositorio = repFactory.CreateProdutoDetalheWizardRepositorio();
        }
    }
}
