using DeliveryIntegration.Domain.Interfaces.Services.Auxiliar;
using DeliveryIntegration.Domain.Models.Catalogo;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Contract for the remote platform catalog. Every call takes the catalog parameters that
    /// identify the store and its credentials.
    /// </summary>
    public interface IIntegrationCatalogService
    {
        /// <summary>
        /// Consultar informação dos catálogos registrados em uma loja. 
        /// Cada catálogo possui um menu completo com todas as opções de cardápios que estão disponíveis para a loja. 
        /// Por padrão, todas as lojas possuem pelo menos um catálogo, 
        /// porém algumas lojas podem precisar de vários catálogos para gerenciar a disponibilidade dos produtos. 
        /// A lógica de exibição de catálogos no aplicativo de pedidos deve seguir a ordenação das entidades retornadas na lista
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <returns></returns>
        Task<IList<GetCatalogModel>> ListarCatalogos(IntegrationServiceParametersCatalog integrationServiceParameters);

        /// <summary>
        /// Consultar as categorias de uma loja. O resultado será paginado com tamanho máximo de 1000
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        Task<GetCategoryItemsModel> ListarItensPelaCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string categoryId);

        /// <summary>
        /// Consultar todas categorias dentro de um catálogo
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="catalogId"></param>
        /// <param name="exibirExcluidos"></param>
        /// <returns></returns>
        Task<IList<GetCategoryModel>> ListarCategorias(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, bool exibirExcluidos = false);

        /// <summary>
        /// Retornar uma categoria específica, dadas as suas duas chaves
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="catalogId"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        Task<GetCategoryModel> RetornarCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, string categoryId);        

        /// <summary>
        /// Criar uma categoria sob um catálogo. Um i de identificação para a categoria será gerado no momento da criação da mesma
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="catalogId"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        Task<PostCategoryModel> CriarCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, PostCategoryModel category);

        /// <summary>
        /// Editar os dados base de uma categoria existente
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="catalogId"></param>
        /// <param name="categoryId"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        Task<PostCategoryModel> EditarCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, string categoryId, PostCategoryModel category);

        /// <summary>
        /// limit sets the page size and page selects which page to fetch; callers must keep
        /// requesting pages to read the full product list.
        /// </summary>
        Task<ProductListModel> ListarProdutos(IntegrationServiceParametersCatalog integrationServiceParameters, int limit, int page);

        /// <summary>
        /// Consultar um produto específico
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        Task<PostProductModel> ObterProdutos(IntegrationServiceParametersCatalog integrationServiceParameters, string productId);

        /// <summary>
        /// Criar um produto para o catálogo
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="product"></param>
        /// <returns></returns>
        Task<PostProductModel> CriarProduto(IntegrationServiceParametersCatalog integrationServiceParameters, PostProductModel product);

        /// <summary>
        /// Editar os dados de um produto do catálogo
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="productId"></param>
        /// <param name="product"></param>
        /// <returns></returns>
        Task<PostProductModel> EditarProduto(IntegrationServiceParametersCatalog integrationServiceParameters, string productId, PostProductModel product);

        /// <summary>
        /// Excluir uma categoria do catálogo
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        Task<string> ExcluirCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string categoryId);

        /// <summary>
        /// Excluir um item de categoria
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="categoryId"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        Task<string> ExcluirItem(IntegrationServiceParametersCatalog integrationServiceParameters, string categoryId, string productId);

        /// <summary>
        /// Excluir um produto do catálogo
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        Task<string> ExcluirProduto(IntegrationServiceParametersCatalog integrationServiceParameters, string productId);

        /// <summary>
        /// Excluir um aditivo
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="optionGroupId"></param>
        /// <returns></returns>
        Task<string> ExcluirOptionGroup(IntegrationServiceParametersCatalog integrationServiceParameters, string optionGroupId);

        /// <summary>
        /// Excluir um option group de um produto
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="optionGroupId"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        Task<string> ExcluirOption(IntegrationServiceParametersCatalog integrationServiceParameters, string optionGroupId, string productId);

        /// <summary>
        /// Consultar as opções de complemento que um produto possui
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        Task<FullItemModel> ObterItem(IntegrationServiceParametersCatalog integrationServiceParameters, string itemId);

        /// <summary>
        /// Criar ou editar um item
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="fullItem"></param>
        /// <returns></returns>
        Task<FullItemModel> CriarOuAtualizarUmItem(IntegrationServiceParametersCatalog integrationServiceParameters, FullItemModel fullItem);

        /// <summary>
        /// Consultar os grupos de opções de complemento ativados para uma loja
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <returns></returns>
        Task<IList<OptionGroupModel>> ListarOptionsGroups(IntegrationServiceParametersCatalog integrationServiceParameters);

        /// <summary>
        /// Consultar o estoque de determinado produto
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        Task<string> RetornarEstoqueProduto(IntegrationServiceParametersCatalog integrationServiceParameters, string productId);

        /// <summary>
        /// Atualizar a versão do cardápio
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="upgradeVersao"></param>
        /// <returns></returns>
        Task<BatchFollowUpModel> AtualizarVersaoCardapio(IntegrationServiceParametersCatalog integrationServiceParameters, bool upgradeVersao);

        /// <summary>
        /// Verificar versão atual do cardápio
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <returns></returns>
        Task<string> VerificarVersao(IntegrationServiceParametersCatalog integrationServiceParameters);

        /// <summary>
        /// Retornar o resultado de uma operação batch
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="batchId"></param>
        /// <returns></returns>
        Task<BatchFollowUpModel> RetornarResultadoOperacaoBatch(IntegrationServiceParametersCatalog integrationServiceParameters, string batchId);

        /// <summary>
        /// Editar o externalCode de um produto
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="itemId"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        Task<string> EditarExternalCodeDoItem(IntegrationServiceParametersCatalog integrationServiceParameters,
            string itemId, PatchItemExternalCodeModel item);

        /// <summary>
        /// Editar o externalCode de uma opção
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        Task<string> EditarExternalCodeDoOption(IntegrationServiceParametersCatalog integrationServiceParameters,
            PatchOptionExternalCodeModel option);
    }
}
