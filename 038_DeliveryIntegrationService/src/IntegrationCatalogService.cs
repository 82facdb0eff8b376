/*
 * Routes catalog requests for a delivery integration to a provider client, chosen by the
 * OriginProvider carried in each request's parameters. Only the IFOOD branch does any work: it
 * passes the parameters' MerchantId plus the method's own arguments to the matching IIfoodService
 * call and returns that result unchanged. Every other provider falls through to a preset default,
 * which is null, an empty string or an empty model depending on the method.
 * ListarCatalogosIfoodConsumer has more logic: it reads configured merchant ids from the delivery
 * hub configuration, keeps only the IFOOD stores that match them, and flattens each store's
 * catalogs into one list. Every method logs any exception through the shared logger and rethrows
 * it, so callers still see the failure.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Interfaces.Services.Auxiliar;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Catalogo;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using DeliveryIntegration.Service.Ifood.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// Its own fields are set only in the constructor, and every method reads provider and merchant
    /// from its own parameters argument. One instance can therefore serve calls for different
    /// merchants and providers in turn.
    /// </summary>
    public class IntegrationCatalogService : ServiceBase, IIntegrationCatalogService
    {
        /// <summary>
        /// Client for the IFOOD catalog API. Every IFOOD case in this class calls it, and the
        /// constructor also reads the configuration repository from it.
        /// </summary>
        private readonly IIfoodService _ifoodService;
        /// <summary>
        /// Read only by ListarCatalogosIfoodConsumer, to look up the MerchantsIds configuration
        /// parameter.
        /// </summary>
        private readonly IDeliveryHubConfigRepositorio _deliveryHubConfigRepositorio;
        /// <summary>
        /// Used only by ListarCatalogosIfoodConsumer, to fetch the IFOOD store list before
        /// filtering it by the configured ids.
        /// </summary>
        private readonly IIntegrationMerchantService _integrationMerchantService;

        public IntegrationCatalogService(ILogger logger, IIfoodService ifoodService, IIntegrationMerchantService integrationMerchantService) : base(logger)
        {
            _ifoodService = ifoodService;
            // The repository is taken from the IFOOD service instead of being injected, so
            // ifoodService must be non-null. A null argument fails here with a
            // NullReferenceException during construction, before any method can run.
            _deliveryHubConfigRepositorio = _ifoodService.GetDeliveryHubConfigRepositorio;
            _integrationMerchantService = integrationMerchantService;
        }

        /// <summary>
        /// Builds one flat list of store-and-catalog rows for the configured IFOOD stores. The list
        /// is empty, not null, when no store matches the configured ids or the matching stores have
        /// no catalogs.
        /// </summary>
        public async Task<IList<LojaCardapioModel>> ListarCatalogosIfoodConsumer(IntegrationServiceParametersCatalog integrationServiceParameters)
        {
            try
            {               
                // Starts as an empty list so that the method returns an empty list, not null, when
                // no rows are added below.
                IList<LojaCardapioModel> catalogos = new List<LojaCardapioModel>();

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        await _ifoodService.ListCatalogs(integrationServiceParameters.MerchantId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                // Reads the configuration row whose PARAMETRO equals MerchantsIds and passes its
                // VALOR to GetConfiguredIds. When Search returns null, the ?. operator hands null
                // on instead of throwing here. ToArray builds the id sequence once, so the filter
                // below does not re-run it for every store.
                var merchantsId = MerchantUtils.GetConfiguredIds(_deliveryHubConfigRepositorio.Search(x => x.PARAMETRO.Equals("MerchantsIds"))?.VALOR).ToArray();

                // The store search is always made for IFOOD, whatever OriginProvider the
                // parameters carry, so every row built below describes an IFOOD store.
                var pesquisaLojas = await _integrationMerchantService.ObterLojas(Domain.Enumerators.OrderOriginProvider.Ifood);
                // ThrowWhenFalse is applied to the search result before its Model is read.
                // Anything it throws is caught below, logged and rethrown like any other failure.
                pesquisaLojas.ThrowWhenFalse();

                var lojas = pesquisaLojas.Model;

                // Keeps a store when its Id contains any configured id as a substring, not only
                // when the two are equal. With configured ids ["12"], stores "12" and "A12B" are
                // both kept and "13" is dropped. An empty id array keeps no store, and the method
                // then returns the empty list.
                lojas = lojas.Where(x => merchantsId.Any(y => x.Id.Contains(y))).ToList();

                // Stores are handled one after another, each awaiting its own catalog request, so
                // rows come out in store order and, within a store, in catalog order.
                foreach (var itemLoja in lojas)
                {
                    // Each kept store is an IFOOD store, so its own catalogs are listed by its Id.
                    var cardapios = await _ifoodService.ListCatalogs(itemLoja.Id);

                    // Enumerating a null result throws a NullReferenceException. That exception is
                    // then logged and rethrown by the catch below.
                    foreach (var cardapio in cardapios)
                    {
                        // One row per catalog. A store with three catalogs yields three rows that
                        // share MerchantId and LojaNome, each with its own CatalogoId and
                        // CardapioNome.
                        var registroCardapio = new LojaCardapioModel()
                        {
                            MerchantId = itemLoja.Id,
                            CatalogoId = cardapio.CatalogId,
                            LojaNome = itemLoja.Nome,
                            CardapioNome = cardapio.CatalogName,
                        };
                        catalogos.Add(registroCardapio);
                    }
                }

                return catalogos;
            }
            catch (System.Exception e)
            {
                // The null-conditional call skips logging when no logger is set. throw without an
                // operand then rethrows the same exception with its original stack trace.
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns null for any provider other than IFOOD.
        /// </summary>
        public async Task<IList<GetCatalogModel>> ListarCatalogos(IntegrationServiceParametersCatalog integrationServiceParameters)
        {
            try
            {
                IList<GetCatalogModel> catalogs = null;

                // Each known provider has its own empty case. An enum value not listed here
                // reaches default and also leaves the result at null.
                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        // The catalog list is returned exactly as the IFOOD client gives it, with
                        // no filtering or copying here.
                        catalogs = await _ifoodService.ListCatalogs(integrationServiceParameters.MerchantId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return catalogs;
            }
            catch (System.Exception e)
            {
                // Same log-and-rethrow handling as every method in this class. The exception
                // reaches the caller unchanged.
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Lists the items of one category for the parameters' merchant. Only the category id is
        /// sent, with no catalog id, unlike ListarCategorias and RetornarCategoria.
        /// </summary>
        public async Task<GetCategoryItemsModel> ListarItensPelaCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string categoryId)
        {
            try
            {
                // Stays null for every provider other than IFOOD, so callers must handle a null
                // model.
                GetCategoryItemsModel items = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        items = await _ifoodService.ListItensByCategories(integrationServiceParameters.MerchantId, categoryId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return items;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Lists the categories of one catalog for the merchant named in the parameters. The result
        /// is null for providers other than IFOOD.
        /// </summary>
        public async Task<IList<GetCategoryModel>> ListarCategorias(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, bool exibirExcluidos = false)
        {
            try
            {
                IList<GetCategoryModel> categories = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        // catalogId selects which of the merchant's catalogs the categories are
                        // read from.
                        categories = await _ifoodService.ListCategories(integrationServiceParameters.MerchantId, catalogId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return categories;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Fetches a single category addressed by merchant, catalog id and category id. The result
        /// is null for every provider other than IFOOD.
        /// </summary>
        public async Task<GetCategoryModel> RetornarCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, string categoryId)
        {
            try
            {
                GetCategoryModel category = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        category = await _ifoodService.GetCategory(integrationServiceParameters.MerchantId, catalogId, categoryId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break; default:
                        break;
                }

                return category;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// limit and page are passed through to the IFOOD paging call unchanged. No range check is
        /// made here, so zero or negative values reach the client as given.
        /// </summary>
        public async Task<ProductListModel> ListarProdutos(IntegrationServiceParametersCatalog integrationServiceParameters, int limit, int page)
        {
            try
            {
                // A caller cannot tell a non-IFOOD provider from an IFOOD call that returned null,
                // because both leave this as null.
                ProductListModel products = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        products = await _ifoodService.ListProducts(integrationServiceParameters.MerchantId, limit, page);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return products;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Looks up one product by productId for the parameters' merchant, and returns null for
        /// other providers.
        /// </summary>
        public async Task<PostProductModel> ObterProdutos(IntegrationServiceParametersCatalog integrationServiceParameters, string productId)
        {
            try
            {
                PostProductModel product = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        product = await _ifoodService.GetProductById(integrationServiceParameters.MerchantId, productId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return product;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Lists option groups for the whole merchant. No catalog or category id narrows the
        /// request.
        /// </summary>
        public async Task<IList<OptionGroupModel>> ListarOptionsGroups(IntegrationServiceParametersCatalog integrationServiceParameters)
        {
            try
            {
                IList<OptionGroupModel> optionsGroups = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        optionsGroups = await _ifoodService.ListOptionGroups(integrationServiceParameters.MerchantId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return optionsGroups;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the category model to be created in catalogId and returns whatever model the IFOOD
        /// client returns. Null means nothing was sent, because the provider was not IFOOD.
        /// </summary>
        public async Task<PostCategoryModel> CriarCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, PostCategoryModel category)
        {
            try
            {
                PostCategoryModel createdCategory = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        createdCategory = await _ifoodService.CreateCategory(integrationServiceParameters.MerchantId, catalogId, category);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return createdCategory;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Updates an existing category, addressed by catalogId and categoryId, with the given
        /// model. For other providers nothing is sent and null is returned.
        /// </summary>
        public async Task<PostCategoryModel> EditarCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string catalogId, string categoryId, PostCategoryModel category)
        {
            try
            {
                PostCategoryModel createdCategory = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        createdCategory = await _ifoodService.EditCategory(integrationServiceParameters.MerchantId, catalogId, categoryId, category);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return createdCategory;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Creates a product for the parameters' merchant from the given model and returns the
        /// client's result, or null when the provider is not IFOOD.
        /// </summary>
        public async Task<PostProductModel> CriarProduto(IntegrationServiceParametersCatalog integrationServiceParameters, PostProductModel product)
        {
            try
            {
                PostProductModel createdProduct = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        createdProduct = await _ifoodService.CreateProduct(integrationServiceParameters.MerchantId, product);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return createdProduct;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Edits the product identified by productId with the given model. The result is null for
        /// other providers.
        /// </summary>
        public async Task<PostProductModel> EditarProduto(IntegrationServiceParametersCatalog integrationServiceParameters, string productId, PostProductModel product)
        {
            try
            {
                PostProductModel createdProduct = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        createdProduct = await _ifoodService.EditProduct(integrationServiceParameters.MerchantId, productId, product);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return createdProduct;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes a category by id for the merchant. The string result is the IFOOD client's
        /// reply, or null for any other provider.
        /// </summary>
        public async Task<string> ExcluirCategoria(IntegrationServiceParametersCatalog integrationServiceParameters, string categoryId)
        {
            try
            {
                // A null return therefore means either a provider other than IFOOD or a null reply
                // from the client.
                string retorno = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        retorno = await _ifoodService.DeleteCategory(integrationServiceParameters.MerchantId, categoryId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return retorno;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Removes a product from a category. The merchant, category id and product id go to
        /// DeleteItem in that order.
        /// </summary>
        public async Task<string> ExcluirItem(IntegrationServiceParametersCatalog integrationServiceParameters, string categoryId, string productId)
        {
            try
            {
                string retorno = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        retorno = await _ifoodService.DeleteItem(integrationServiceParameters.MerchantId, categoryId, productId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return retorno;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes a product by id for the merchant, returning the client's reply, or null when the
        /// provider is not IFOOD.
        /// </summary>
        public async Task<string> ExcluirProduto(IntegrationServiceParametersCatalog integrationServiceParameters, string productId)
        {
            try
            {
                string retorno = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        retorno = await _ifoodService.DeleteProduct(integrationServiceParameters.MerchantId, productId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return retorno;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Deletes an option group by id for the merchant. Other providers get null and no request
        /// is sent.
        /// </summary>
        public async Task<string> ExcluirOptionGroup(IntegrationServiceParametersCatalog integrationServiceParameters, string optionGroupId)
        {
            try
            {
                string retorno = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        retorno = await _ifoodService.DeleteOptionGroup(integrationServiceParameters.MerchantId, optionGroupId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return retorno;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the option group id and then productId as DeleteOption's second and third
        /// arguments, after the merchant id.
        /// </summary>
        public async Task<string> ExcluirOption(IntegrationServiceParametersCatalog integrationServiceParameters, string optionGroupId, string productId)
        {
            try
            {
                string retorno = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        retorno = await _ifoodService.DeleteOption(integrationServiceParameters.MerchantId, optionGroupId, productId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return retorno;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Reads one item by itemId through GetItemFlat. The result is null for every provider
        /// other than IFOOD.
        /// </summary>
        public async Task<FullItemModel> ObterItem(IntegrationServiceParametersCatalog integrationServiceParameters, string itemId)
        {
            try
            {
                FullItemModel item = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        item = await _ifoodService.GetItemFlat(integrationServiceParameters.MerchantId, itemId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return item;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// The same call is used whether fullItem is new or already exists, and this method does
        /// not check which case applies.
        /// </summary>
        public async Task<FullItemModel> CriarOuAtualizarUmItem(IntegrationServiceParametersCatalog integrationServiceParameters, FullItemModel fullItem)
        {
            try
            {
                FullItemModel item = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        item = await _ifoodService.CreateOrUpdateAnItem(integrationServiceParameters.MerchantId, fullItem);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return item;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the stock reply for one product of the merchant as a string.
        /// </summary>
        public async Task<string> RetornarEstoqueProduto(IntegrationServiceParametersCatalog integrationServiceParameters, string productId)
        {
            try
            {
                // Starts as string.Empty, not null as in the delete methods, so other providers
                // yield an empty string.
                string str = string.Empty;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        str = await _ifoodService.GetTheStockOfProductForGivenOwnerId(integrationServiceParameters.MerchantId, productId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return str;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the IFOOD client's version reply for the merchant as a string, or an empty
        /// string for other providers.
        /// </summary>
        public async Task<string> VerificarVersao(IntegrationServiceParametersCatalog integrationServiceParameters)
        {
            try
            {
                string str = string.Empty;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        str = await _ifoodService.CheckVersion(integrationServiceParameters.MerchantId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return str;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Looks up the results of a batch operation by batchId for the parameters' merchant.
        /// </summary>
        public async Task<BatchFollowUpModel> RetornarResultadoOperacaoBatch(IntegrationServiceParametersCatalog integrationServiceParameters, string batchId)
        {
            try
            {
                // Other providers get a new, empty BatchFollowUpModel instead of null. For IFOOD
                // this instance is discarded and replaced by the client's result.
                BatchFollowUpModel batchFollowUp = new BatchFollowUpModel();

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        batchFollowUp = await _ifoodService.ListBatchOperationResults(integrationServiceParameters.MerchantId, batchId);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return batchFollowUp;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Switches the merchant's catalog version in one direction, chosen by upgradeVersao, and
        /// returns the batch follow-up model from the client.
        /// </summary>
        public async Task<BatchFollowUpModel> AtualizarVersaoCardapio(IntegrationServiceParametersCatalog integrationServiceParameters, bool upgradeVersao)
        {
            try
            {
                // Other providers get an empty BatchFollowUpModel and no version change is
                // requested.
                BatchFollowUpModel batchFollowUp = new BatchFollowUpModel();

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        // true calls UpgradeCatalogVersionToV2 and false calls
                        // DowngradeCatalogVersionToV1, so every IFOOD request triggers one of the
                        // two.
                        if (upgradeVersao)
                        {
                            batchFollowUp = await _ifoodService.UpgradeCatalogVersionToV2(integrationServiceParameters.MerchantId);
                        }
                        else
                        {
                            batchFollowUp = await _ifoodService.DowngradeCatalogVersionToV1(integrationServiceParameters.MerchantId);
                        }
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return batchFollowUp;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Sends the merchant, itemId and the patch model to change an item's external code,
        /// returning the client's reply or an empty string for other providers.
        /// </summary>
        public async Task<string> EditarExternalCodeDoItem(IntegrationServiceParametersCatalog integrationServiceParameters, string itemId, PatchItemExternalCodeModel item)
        {
            try
            {
                string str = string.Empty;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        str = await _ifoodService.EditTheTheExternalCodeOfItemAndItsExtensions(integrationServiceParameters.MerchantId, itemId, item);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return str;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Unlike EditarExternalCodeDoItem, no separate id argument is passed. The option to update
        /// is identified only by the merchant and whatever the option model carries.
        /// </summary>
        public async Task<string> EditarExternalCodeDoOption(IntegrationServiceParametersCatalog integrationServiceParameters, PatchOptionExternalCodeModel option)
        {
            try
            {
                // Other providers get an empty string, matching the other string-returning edit
                // and read methods.
                string str = string.Empty;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        str = await _ifoodService.UpdateOptionExternalCode(integrationServiceParameters.MerchantId, option);
                        break;
                    case OrderOriginProvider.AiQFome:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                    case OrderOriginProvider.Anota:
                        break;
                    case OrderOriginProvider.Deliver:
                        break;
                    default:
                        break;
                }

                return str;
            }
            catch (System.Exception e)
            {
                _logger?.WriteException(e);
                throw;
            }
        }

    }
}
