/*
 * Sends catalog item requests for publishing, deleting, pausing, lookups, summaries and images
 * through the shared BaseService pipeline. Each method throws UnauthorizedAccessException for a
 * request whose HasAuthentication() returns false. It then writes an address built from
 * CatalogApiAddress plus a route that often embeds request fields such as MerchantId, Id or
 * ItemId. Finally it hands the request and token to the generic RequestAsync for the typed
 * response. Because the address is written onto the request object, any ResourceUrl the caller set
 * beforehand is overwritten.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Consumer.Providers.Application.Services;
using MeldaNia.Provider.Models.Catalog;

namespace MeldaNia.Provider.Services
{
    public class CatalogService : BaseService, ICatalogService
    {
        /// <summary>
        /// Read on every call for CatalogApiAddress; the instance is the one the client shares with
        /// its other services.
        /// </summary>
        private readonly MeldaNiaSettings _settings;

        public CatalogService(MeldaNiaSettings settings, IHttpClientFactory clientFactory, ILogger logger, Action<IBaseService> initOptions = null)
        : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        public async Task<PublishResponse> PublishAsync(PublishRequest request, CancellationToken cancellationToken=default)
        {
            // Failing authentication throws before the address is set or anything is sent.
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/publish";

            return await base.RequestAsync<PublishRequest, PublishResponse>(request, cancellationToken);
        }
        
        public async Task<DeleteResponse> DeleteAsync(DeleteRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // Delete and pause put the item Id in the path after the action word, for example Id 7
            // gives /items/delete/7. The reads further down start with the merchant instead.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/delete/{request.Id}";

            return await base.RequestAsync<DeleteRequest, DeleteResponse>(request, cancellationToken);
        }
        
        public async Task<PauseResponse> PauseAsync(PauseRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/pause/{request.Id}";

            return await base.RequestAsync<PauseRequest, PauseResponse>(request, cancellationToken);
        }
        
        public async Task<GetAllMerchantItemsResponse> GetAllAsync(GetAllMerchantItemsRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // Lists a merchant's items by MerchantId alone. GetAsync extends the same route with
            // the item Id, so MerchantId 3 and Id 7 give /items/3/7.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.MerchantId}";

            return await base.RequestAsync<GetAllMerchantItemsRequest, GetAllMerchantItemsResponse>(request, cancellationToken);
        }
        
        public async Task<GetMerchantItemResponse> GetAsync(GetMerchantItemRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.MerchantId}/{request.Id}";

            return await base.RequestAsync<GetMerchantItemRequest, GetMerchantItemResponse>(request, cancellationToken);
        }

        public async Task<GetMerchantItemsByProductExternalIdResponse> GetItemsByProductExternalIdAsync(GetMerchantItemsByProductExternalIdRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // The literal product segment separates this route from GetAsync's
            // /items/{MerchantId}/{Id}. Field values are inserted unescaped, so one containing a
            // slash changes the route's shape.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.MerchantId}/product/{request.ProductExternalId}";

            return await base.RequestAsync<GetMerchantItemsByProductExternalIdRequest, GetMerchantItemsByProductExternalIdResponse>(request, cancellationToken);
        }

        public async Task<GetMerchantItemsBySizeIdResponse> GetItemsBySizeIdAsync(GetMerchantItemsBySizeIdRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // Same pattern as the product route, with a size segment instead. A null SizeId
            // interpolates as empty, leaving a trailing slash after size.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.MerchantId}/size/{request.SizeId}";

            return await base.RequestAsync<GetMerchantItemsBySizeIdRequest, GetMerchantItemsBySizeIdResponse>(request, cancellationToken);
        }

        public async Task<UpdateHasPhotoResponse> UpdateHasPhotoAsync(UpdateHasPhotoRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // A fixed route with no id in it; the items to update are not named in the address.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/update-hasphoto";

            return await base.RequestAsync<UpdateHasPhotoRequest, UpdateHasPhotoResponse>(request, cancellationToken);
        }

		public async Task<GetItemsByMerchantIdAndIdsResponse> GetItemsByMerchantIdAndIdsAsync(GetItemsByMerchantIdAndIdsRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // The ids to fetch are not in the address, which carries only MerchantId followed by
            // list.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.MerchantId}/list";

			return await base.RequestAsync<GetItemsByMerchantIdAndIdsRequest, GetItemsByMerchantIdAndIdsResponse>(request, cancellationToken);
		}
        
		public async Task<GetSummaryByMerchantIdAndIdsResponse> GetSummaryByMerchantIdAndIdsAsync(GetSummaryByMerchantIdAndIdsRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // Shares the /items/{MerchantId}/list stem with GetItemsByMerchantIdAndIdsAsync and
            // appends one more segment.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.MerchantId}/list/summary";

			return await base.RequestAsync<GetSummaryByMerchantIdAndIdsRequest, GetSummaryByMerchantIdAndIdsResponse>(request, cancellationToken);
		}
        
		/// <summary>
		/// Reuses the request and response types of GetSummaryByMerchantIdAndIdsAsync; only the
		/// final loyalty-summary segment differs.
		/// </summary>
		public async Task<GetSummaryByMerchantIdAndIdsResponse> GetLoyaltySummaryAsync(GetSummaryByMerchantIdAndIdsRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.MerchantId}/list/loyalty-summary";

			return await base.RequestAsync<GetSummaryByMerchantIdAndIdsRequest, GetSummaryByMerchantIdAndIdsResponse>(request, cancellationToken);
		}
        
        /// <summary>
        /// Keys on ItemId alone, without MerchantId, unlike the other item lookups.
        /// </summary>
        public async Task<GetMerchantItemImageResponse> GetItemImageByMerchantItemIdAsync(GetMerchantItemImageRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.ItemId}/image";

            return await base.RequestAsync<GetMerchantItemImageRequest, GetMerchantItemImageResponse>(request, cancellationToken);
        }

        public async Task<PublishItemImageResponse> PublishItemImageByAsync(PublishItemImageRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // Has the same address as GetItemImageByMerchantItemIdAsync, so the two calls differ
            // only in the request and response types handed to RequestAsync.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/{request.ItemId}/image";

            return await base.RequestAsync<PublishItemImageRequest, PublishItemImageResponse>(request, cancellationToken);
        }

        public async Task<GetMerchantItemsImagesResponse> GetItemsImagesByMerchantAsync(GetMerchantItemsImagesRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // Unlike the per-item image route, this one carries no merchant or item id in the
            // address.
            request.ResourceUrl = $"{_settings.CatalogApiAddress}/items/images";

            return await base.RequestAsync<GetMerchantItemsImagesRequest, GetMerchantItemsImagesResponse>(request, cancellationToken);
        }
    }
}
