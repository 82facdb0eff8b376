/*
 * Wraps the merchant catalog v2.0 endpoints, one thin method per call. Every method builds a path
 * under catalog/v2.0/merchants/{merchantId}, chooses the HTTP verb and an optional payload, and
 * hands these with the bearer token to the inherited ReturnObjectAsync. That helper strips
 * zero-width spaces from the path and serialises the payload to JSON. It returns a SendResult
 * instead of throwing, so callers must check StatusCode and parse Content themselves. No method
 * here caches, retries or validates ids, and ListProducts is the one method that changes an
 * argument, capping limit.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Models.Catalog;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public class CatalogIfoodService : BaseIfoodService, ICatalogIfoodService
    {
        /// <summary>
        /// GET with a null payload, so no body is attached. Any zero-width spaces between the
        /// concatenated segments are removed by ReturnObjectAsync before the request is built.
        /// </summary>
        public async Task<SendResult> ListBatchOperationResults(string token, string merchantId, string batchId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/batch​/" + batchId,
                   contentRequest: null);
        }
        /// <summary>
        /// The logger is passed to BaseIfoodService, where SendAsync uses it for failure and
        /// WriteLog output. A null logger simply disables that output, because every logging call
        /// there uses the null-conditional operator.
        /// </summary>
        public CatalogIfoodService(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Only the Authorization header is set, since the null payload leaves the request without
        /// content.
        /// </summary>
        public async Task<SendResult> ListCatalogs(string token, string merchantId)
        {
            return await ReturnObjectAsync<object>(
                token: token,
                method: HttpMethod.Get,
                url: "catalog/v2.0/merchants/" + merchantId + "/catalogs",
                contentRequest: null);
        }

        /// <summary>
        /// startDate and endDate are placed in the query string exactly as given, with no encoding.
        /// They must already be URL-safe text, because a stray &amp; or + would change the query.
        /// </summary>
        public async Task<SendResult> ListChangelogs(string token, string merchantId, string catalogId, string startDate, string endDate)
        {
            return await ReturnObjectAsync<object>(
                    token: token,
                    method: HttpMethod.Get,
                    url: "catalog/v2.0/merchants/" + merchantId + "​/catalogs​/" + catalogId + "​/changelog" + "?startDate=" + startDate + "&endDate=" + endDate,
                    contentRequest: null);
        }

        /// <summary>
        /// GET under the catalog identified by catalogId, with no body.
        /// </summary>
        public async Task<SendResult> ListUnsellableItems(string token, string merchantId, string catalogId)
        {
            return await ReturnObjectAsync<object>(
                    token: token,
                    method: HttpMethod.Get,
                    url: "catalog/v2.0/merchants/" + merchantId + "​/catalogs​/" + catalogId + "/unsellableItems",
                    contentRequest: null);
        }

        /// <summary>
        /// The groupId argument fills the catalogs segment of the path.
        /// </summary>
        public async Task<SendResult> ListSellableItems(string token, string merchantId, string groupId)
        {
            return await ReturnObjectAsync<object>(
                    token: token,
                    method: HttpMethod.Get,
                    url: "catalog/v2.0/merchants/" + merchantId + "​/catalogs​/" + groupId + "/sellableItems",
                    contentRequest: null);
        }
        /// <summary>
        /// Uses the singular catalog segment followed by version, not a catalog id.
        /// </summary>
        public async Task<SendResult> CheckVersion(string token, string merchantId)
        {
            return await ReturnObjectAsync<object>(
                    token: token,
                    method: HttpMethod.Get,
                    url: "catalog/v2.0/merchants/" + merchantId + "​/catalog​/version",
                    contentRequest: null);
        }

        /// <summary>
        /// Lists the categories under one catalog; the response body is returned unparsed.
        /// </summary>
        public async Task<SendResult> ListCategories(string token, string merchantId, string catalogId)
        {
            return await ReturnObjectAsync<object>(
                    token: token,
                    method: HttpMethod.Get,
                    url: "catalog/v2.0/merchants/" + merchantId + "​/catalogs​/" + catalogId + "/categories",
                    contentRequest: null);
        }

        /// <summary>
        /// The path goes through categories directly, with no catalog segment, so only merchantId
        /// and categoryId are needed.
        /// </summary>
        public async Task<SendResult> ListItemsByCategory(string token, string merchantId, string categoryId)
        {
            return await ReturnObjectAsync<object>(
                    token: token,
                    method: HttpMethod.Get,
                    url: "catalog/v2.0/merchants/" + merchantId + "​/categories​/" + categoryId + "/items",
                    contentRequest: null);
        }

        /// <summary>
        /// POSTs the category serialised to JSON. A null category would send the request with no
        /// body at all.
        /// </summary>
        public async Task<SendResult> CreateCategory(string token, string merchantId, string catalogId, PostCategoryDto category)
        {
            return await ReturnObjectAsync<PostCategoryDto>(
                    token: token,
                    method: HttpMethod.Post,
                    url: "catalog/v2.0/merchants/" + merchantId + "​/catalogs​/" + catalogId + "/categories",
                    contentRequest: category);
        }

        /// <summary>
        /// Always appends includeItems=true, so this method never asks for the category alone.
        /// </summary>
        public async Task<SendResult> GetCategory(string token, string merchantId, string catalogId, string categoryId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/catalogs​/" + catalogId + "/categories" + "​/" + categoryId + "?includeItems=true",
                   contentRequest: null);
        }

        /// <summary>
        /// Sends the same PostCategoryDto shape as CreateCategory, but as a PATCH to the category's
        /// own path.
        /// </summary>
        public async Task<SendResult> EditCategory(string token, string merchantId, string catalogId, string categoryId, PostCategoryDto category)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/catalogs​/" + catalogId + "/categories/" + categoryId,
                   contentRequest: category);
        }

        /// <summary>
        /// Addresses the category without a catalog id, unlike GetCategory and EditCategory.
        /// </summary>
        public async Task<SendResult> DeleteCategory(string token, string merchantId, string categoryId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Delete,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/categories​/" + categoryId,
                   contentRequest: null);
        }

        /// <summary>
        /// Wraps the image string as a JSON object whose only property is value.
        /// </summary>
        public async Task<SendResult> UploadImage(string token, string merchantId, string image)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Post,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/image​/upload",
                   contentRequest: new { value = image });
        }

        /// <summary>
        /// The body serialises to an object with id and amount. The generic type is inferred from
        /// the anonymous object instead of being written out.
        /// </summary>
        public async Task<SendResult> CreateOrUpdateTheStockOfProduct(string token, string merchantId, string productId, int amount)
        {
            var obj = new { id = productId, amount };
            return await ReturnObjectAsync(
                   token: token,
                   method: HttpMethod.Post,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/inventory",
                   contentRequest: obj);
        }

        /// <summary>
        /// GET of one product's inventory entry, with the product id as the last path segment.
        /// </summary>
        public async Task<SendResult> GetTheStockOfProductForGivenOwnerId(string token, string merchantId, string productId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/inventory​/" + productId,
                   contentRequest: null);
        }

        /// <summary>
        /// Uses POST rather than DELETE, to the batchDelete path.
        /// </summary>
        public async Task<SendResult> DeleteTheStockForListOfProductsForGivenOwnerId(string token, string merchantId, string productId)
        {
            // Sends productId as a one-item product list in the body.
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Post,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/inventory​/batchDelete",
                   contentRequest: new { productIds = new List<string> { productId } });
        }

        /// <summary>
        /// DELETE with no body; the path nests products under the given category.
        /// </summary>
        public async Task<SendResult> DeleteItem(string token, string merchantId, string categoryId, string productId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Delete,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/categories​/" + categoryId + "/products​/" + productId,
                   contentRequest: null);
        }

        /// <summary>
        /// Reads the item through its flat view, with itemId in the path.
        /// </summary>
        public async Task<SendResult> GetItemFlat(string token, string merchantId, string itemId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/items/" + itemId + "/flat",
                   contentRequest: null);
        }

        /// <summary>
        /// No item id goes in the path; the whole FullItemDto is sent as the PUT body.
        /// </summary>
        public async Task<SendResult> CreateOrUpdateAnItem(string token, string merchantId, FullItemDto fullItem)
        {
            return await ReturnObjectAsync<FullItemDto>(
                   token: token,
                   method: HttpMethod.Put,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/items",
                   contentRequest: fullItem);
        }

        /// <summary>
        /// PATCH built with new HttpMethod("PATCH"), as in the other partial updates here. The
        /// price DTO is the body.
        /// </summary>
        public async Task<SendResult> EditThePriceOfItem(string token, string merchantId, PatchItemPriceDto item)
        {
            return await ReturnObjectAsync<PatchItemPriceDto>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/items​/price",
                   contentRequest: item);
        }

        /// <summary>
        /// PATCH to the shared items/status path, with the status DTO as the body.
        /// </summary>
        public async Task<SendResult> EditTheStatusOfItem(string token, string merchantId, string itemId, PatchItemStatusDto status)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/items​/status",
                   contentRequest: status);
        }

        /// <summary>
        /// PATCH to the shared items/externalCode path, with the external code DTO as the body.
        /// </summary>
        public async Task<SendResult> EditTheTheExternalCodeOfItemAndItsExtensions(string token, string merchantId, string itemId, PatchItemExternalCodeDto externalCode)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/items​/externalCode",
                   contentRequest: externalCode);
        }

        /// <summary>
        /// DELETE of the option that links a product to an option group; no body is sent.
        /// </summary>
        public async Task<SendResult> DeleteOption(string token, string merchantId, string optionGroupId, string productId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Delete,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/optionGroups​/" + optionGroupId + "/products​/" + productId + "/option",
                   contentRequest: null);
        }

        /// <summary>
        /// PATCH to options/price; the option DTO carries every identifier sent.
        /// </summary>
        public async Task<SendResult> UpdateOptionPrice(string token, string merchantId, PatchOptionPriceDto option)
        {
            return await ReturnObjectAsync<PatchOptionPriceDto>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/options​/price",
                   contentRequest: option);
        }

        /// <summary>
        /// Same pattern as UpdateOptionPrice, targeting the externalCode path.
        /// </summary>
        public async Task<SendResult> UpdateOptionExternalCode(string token, string merchantId, PatchOptionExternalCodeDto option)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/options​/externalCode",
                   contentRequest: option);
        }

        /// <summary>
        /// Same pattern again, targeting options/status with the status DTO as the body.
        /// </summary>
        public async Task<SendResult> UpdateOptionStatus(string token, string merchantId, PatchOptionStatusDto status)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/options​/status",
                   contentRequest: status);
        }

        /// <summary>
        /// Lists all option groups of the merchant, with no paging parameters.
        /// </summary>
        public async Task<SendResult> ListOptionGroups(string token, string merchantId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/optionGroups",
                   contentRequest: null);
        }

        /// <summary>
        /// The body is an object whose only property is name. A null name is still sent, because
        /// the wrapping object itself is not null.
        /// </summary>
        public async Task<SendResult> UpdateOptionGroup(string token, string merchantId, string optionGroupId, string name)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/optionGroups​/" + optionGroupId,
                   contentRequest: new { name });
        }

        /// <summary>
        /// DELETE of the whole option group by id, with no body.
        /// </summary>
        public async Task<SendResult> DeleteOptionGroup(string token, string merchantId, string optionGroupId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Delete,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/optionGroups​/" + optionGroupId,
                   contentRequest: null);
        }

        /// <summary>
        /// POST with no body; the path alone identifies the group and the product.
        /// </summary>
        public async Task<SendResult> DisassociateOptionGroupProduct(string token, string merchantId, string optionGroupId, string productId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Post,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/optionGroups​/" + optionGroupId + "/products​/" + productId,
                   contentRequest: null);
        }

        /// <summary>
        /// status travels as a JSON property named status, and T is inferred as the anonymous type.
        /// </summary>
        public async Task<SendResult> UpdateOptionGroupStatus(string token, string merchantId, string optionGroupId, string status)
        {
            return await ReturnObjectAsync(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/optionGroups​/" + optionGroupId + "/status",
                   contentRequest: new { status });
        }

        /// <summary>
        /// A limit above 200 is lowered to 200, so 500 becomes 200 while 50 passes through
        /// unchanged. Zero or negative limits and every page value are sent as given.
        /// </summary>
        public async Task<SendResult> ListProducts(string token, string merchantId, int limit, int page)
        {
            if (limit > 200)
            {
                limit = 200;
            }
            // The interpolation expands to catalog/v2.0/merchants/{merchantId}/products, with
            // limit and page in the query.
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: $"{"catalog/v2.0/merchants"}/{merchantId}​/products?limit={limit}&page={page}",
                   contentRequest: null);
        }

        /// <summary>
        /// POSTs the new product as JSON to the products collection.
        /// </summary>
        public async Task<SendResult> CreateProduct(string token, string merchantId, PostProductDto product)
        {
            return await ReturnObjectAsync<PostProductDto>(
                   token: token,
                   method: HttpMethod.Post,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/products",
                   contentRequest: product);
        }

        /// <summary>
        /// PUT replaces the product at its own path, using the PutProductDto as the body.
        /// </summary>
        public async Task<SendResult> EditProduct(string token, string merchantId, string productId, PutProductDto product)
        {
            return await ReturnObjectAsync<PutProductDto>(
                   token: token,
                   method: HttpMethod.Put,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/products/" + productId,
                   contentRequest: product);
        }

        /// <summary>
        /// DELETE by productId, with no body.
        /// </summary>
        public async Task<SendResult> DeleteProduct(string token, string merchantId, string productId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Delete,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/products​/" + productId,
                   contentRequest: null);
        }

        /// <summary>
        /// Sends the whole list as one PATCH body. A null list means no body is attached.
        /// </summary>
        public async Task<SendResult> BatchUpdateProductStatus(string token, string merchantId, List<ProductStatusRequest> productsStatus)
        {
            return await ReturnObjectAsync<List<ProductStatusRequest>>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/products​/status",
                   contentRequest: productsStatus);
        }

        /// <summary>
        /// Same single-request batch pattern as BatchUpdateProductStatus, targeting products/price.
        /// </summary>
        public async Task<SendResult> BatchUpdateProductPrices(string token, string merchantId, List<ProductPriceRequest> productsPrice)
        {
            return await ReturnObjectAsync<List<ProductPriceRequest>>(
                   token: token,
                   method: new HttpMethod("PATCH"),
                   url: "catalog/v2.0/merchants/" + merchantId + "​/products​/price",
                   contentRequest: productsPrice);
        }

        /// <summary>
        /// externalCode is appended to the path as given, so a / or ? inside it would alter the
        /// route or the query.
        /// </summary>
        public async Task<SendResult> ListProductByExternalCode(string token, string merchantId, string externalCode)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/products​/externalCode​/" + externalCode,
                   contentRequest: null);
        }

        /// <summary>
        /// Uses the singular product segment, unlike the products paths above.
        /// </summary>
        public async Task<SendResult> GetProductById(string token, string merchantId, string productId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Get,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/product​/" + productId,
                   contentRequest: null);
        }

        /// <summary>
        /// apagarBase is turned into a string through bool conversion, giving cleanMigration=True
        /// or cleanMigration=False with a capital letter. The default sends cleanMigration=False.
        /// </summary>
        public async Task<SendResult> UpgradeCatalogVersionToV2(string token, string merchantId, bool apagarBase = false)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Post,
                   url: $"{"catalog/v2.0/merchants"}/{merchantId}​/version​/upgrade" + "?cleanMigration=" + apagarBase,
                   contentRequest: null);
        }

        /// <summary>
        /// POST with no body or query, unlike the upgrade call.
        /// </summary>
        public async Task<SendResult> DowngradeCatalogVersionToV1(string token, string merchantId)
        {
            return await ReturnObjectAsync<object>(
                   token: token,
                   method: HttpMethod.Post,
                   url: "catalog/v2.0/merchants/" + merchantId + "​/version​/downgrade",
                   contentRequest: null);
        }
    }
}
