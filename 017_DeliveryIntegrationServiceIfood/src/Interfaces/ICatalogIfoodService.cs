/*
 * Declares the operations a caller can run against a merchant's catalog. These cover catalogs,
 * categories and products, and, in the Catalog V2 region, items, option groups, options, batch
 * results, stock, images and catalog version migration. Every member takes an access token and a
 * merchant identifier as its first two arguments and returns a Task of SendResult. Callers
 * therefore inspect that common result type rather than a typed payload. Write members take
 * request DTOs from the Catalog models namespace, and the batch updates take lists of status or
 * price requests.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood.Models.Catalog;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    public interface ICatalogIfoodService
    {
        Task<SendResult> ListCatalogs(string token, string merchantId);

        /// <summary>
        /// startDate and endDate are plain strings, so nothing in this signature fixes their format
        /// or checks that start precedes end.
        /// </summary>
        Task<SendResult> ListChangelogs(string token, string merchantId, string catalogId, string startDate, string endDate);

        Task<SendResult> ListUnsellableItems(string token, string merchantId, string catalogId);

        /// <summary>
        /// Takes a groupId where the neighbouring list members take a catalogId.
        /// </summary>
        Task<SendResult> ListSellableItems(string token, string merchantId, string groupId);

        Task<SendResult> CheckVersion(string token, string merchantId);

        Task<SendResult> ListCategories(string token, string merchantId, string catalogId);

        Task<SendResult> CreateCategory(string token, string merchantId, string catalogId, PostCategoryDto category);

        Task<SendResult> GetCategory(string token, string merchantId, string catalogId, string categoryId);

        Task<SendResult> EditCategory(string token, string merchantId, string catalogId, string categoryId, PostCategoryDto category);

        /// <summary>
        /// ListItemsByCategory and DeleteCategory take only categoryId, without the catalogId that
        /// GetCategory and EditCategory require.
        /// </summary>
        Task<SendResult> ListItemsByCategory(string token, string merchantId, string categoryId);

        Task<SendResult> DeleteCategory(string token, string merchantId, string categoryId);

        /// <summary>
        /// limit and page select one page of products; as ints they can be zero or negative, with
        /// no bound set by this contract.
        /// </summary>
        Task<SendResult> ListProducts(string token, string merchantId, int limit, int page);

        Task<SendResult> CreateProduct(string token, string merchantId, PostProductDto product);

        /// <summary>
        /// Creating takes a PostProductDto but editing takes a PutProductDto, so the two request
        /// shapes are not interchangeable.
        /// </summary>
        Task<SendResult> EditProduct(string token, string merchantId, string productId, PutProductDto product);

        Task<SendResult> DeleteProduct(string token, string merchantId, string productId);

        /// <summary>
        /// Batch members send many products in one call; how an empty or null list is handled
        /// depends on the implementation.
        /// </summary>
        Task<SendResult> BatchUpdateProductStatus(string token, string merchantId, List<ProductStatusRequest> productsStatus);

        Task<SendResult> BatchUpdateProductPrices(string token, string merchantId, List<ProductPriceRequest> productsPrice);

        Task<SendResult> ListProductByExternalCode(string token, string merchantId, string externalCode);

        Task<SendResult> GetProductById(string token, string merchantId, string productId);

        /// <summary>
        /// DeleteItem needs both categoryId and productId, unlike DeleteProduct, which takes
        /// productId alone.
        /// </summary>
        Task<SendResult> DeleteItem(string token, string merchantId, string categoryId, string productId);


        #region Catalog V2

        // ITEM

        Task<SendResult> GetItemFlat(string token, string merchantId, string itemId);
        /// <summary>
        /// Creating or updating an item sends a whole FullItemDto, while the members below patch
        /// one aspect each with a narrower DTO.
        /// </summary>
        Task<SendResult> CreateOrUpdateAnItem(string token, string merchantId, FullItemDto fullItem);
        /// <summary>
        /// The price edit carries the item identity inside its DTO, whereas the status and external
        /// code edits take itemId as a separate argument.
        /// </summary>
        Task<SendResult> EditThePriceOfItem(string token, string merchantId, PatchItemPriceDto item);
        Task<SendResult> EditTheStatusOfItem(string token, string merchantId, string itemId, PatchItemStatusDto status);
        Task<SendResult> EditTheTheExternalCodeOfItemAndItsExtensions(string token, string merchantId, string itemId, PatchItemExternalCodeDto externalCode);

        // OPTION
        Task<SendResult> ListOptionGroups(string token, string merchantId);
        /// <summary>
        /// The option group name and status are passed as plain strings, not as a DTO or an enum.
        /// </summary>
        Task<SendResult> UpdateOptionGroup(string token, string merchantId, string optionGroupId, string name);
        Task<SendResult> DeleteOptionGroup(string token, string merchantId, string optionGroupId);
        Task<SendResult> DisassociateOptionGroupProduct(string token, string merchantId, string optionGroupId, string productId);
        Task<SendResult> UpdateOptionGroupStatus(string token, string merchantId, string optionGroupId, string status);
        Task<SendResult> DeleteOption(string token, string merchantId, string optionGroupId, string productId);
        /// <summary>
        /// Option price, external code and status updates carry their identifiers in the DTO, so
        /// they take no optionGroupId argument.
        /// </summary>
        Task<SendResult> UpdateOptionPrice(string token, string merchantId, PatchOptionPriceDto option);
        Task<SendResult> UpdateOptionExternalCode(string token, string merchantId, PatchOptionExternalCodeDto option);
        Task<SendResult> UpdateOptionStatus(string token, string merchantId, PatchOptionStatusDto status);

        // BATCH
        Task<SendResult> ListBatchOperationResults(string token, string merchantId, string batchId);



        // STOCK
        Task<SendResult> CreateOrUpdateTheStockOfProduct(string token, string merchantId, string productId, int amount);
        /// <summary>
        /// Stock reads and deletes are keyed by productId alone; the amount set by
        /// CreateOrUpdateTheStockOfProduct is an int with no bound at this level.
        /// </summary>
        Task<SendResult> GetTheStockOfProductForGivenOwnerId(string token, string merchantId, string productId);
        Task<SendResult> DeleteTheStockForListOfProductsForGivenOwnerId(string token, string merchantId, string productId);



        // IMAGE
        Task<SendResult> UploadImage(string token, string merchantId, string image);

        // MIGRAÇÃO CATALOGO V1 PARA V2
        /// <summary>
        /// Migra o catalogo para v2
        /// </summary>
        /// <param name="token"></param>
        /// <param name="merchantId"></param>
        /// <param name="apagarBase"></param>
        /// <returns></returns>
        Task<SendResult> UpgradeCatalogVersionToV2(string token, string merchantId, bool apagarBase = false);
        /// <summary>
        /// Reverse of UpgradeCatalogVersionToV2, with no counterpart to its apagarBase flag.
        /// </summary>
        Task<SendResult> DowngradeCatalogVersionToV1(string token, string merchantId);
        #endregion
    }
}
