/*
 * Sends benefits requests for merchants, promotions, coupons and loyalty campaigns through the
 * shared BaseService pipeline. Every method takes the same three steps. It refuses the call with
 * UnauthorizedAccessException when the request reports no authentication. It writes the target
 * address into the request's ResourceUrl by appending a fixed route to BenefitsApiAddress. It then
 * passes the request and cancellation token to the generic RequestAsync, which supplies the typed
 * response. The settings object given at construction is the only source of the base address.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Consumer.Providers.Application.Models;
using Consumer.Providers.Application.Services;
using MeldaNia.Provider.Models.Benefits;

namespace MeldaNia.Provider.Services
{
    public class BenefitsService : BaseService, IBenefitsService
    {
        /// <summary>
        /// Kept only for BenefitsApiAddress, which each method reads at call time, so changes to
        /// this shared settings instance show up in later calls.
        /// </summary>
        private readonly MeldaNiaSettings _settings;

        public BenefitsService(MeldaNiaSettings settings, IHttpClientFactory clientFactory, ILogger logger, Action<IBaseService> initOptions = null)
        : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }
        
        public async Task<MerchantResponse> GetMerchantAsync(GetMerchantRequest request, CancellationToken cancellationToken=default)
        {
            // The check comes before ResourceUrl is touched, so an unauthenticated request leaves
            // the caller's object unchanged and RequestAsync is never reached.
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // This overwrites ResourceUrl on the caller's request object, so reusing one request
            // with another method replaces the address. A null BenefitsApiAddress interpolates as
            // empty and leaves just the route.
            request.ResourceUrl = $"{_settings.BenefitsApiAddress}/merchants";

            return await base.RequestAsync<GetMerchantRequest, MerchantResponse>(request, cancellationToken);
        }

        public async Task<MerchantResponse> PublishMerchantAsync(PublishMerchantRequest request, CancellationToken cancellationToken=default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.BenefitsApiAddress}/merchants/publish";

            return await base.RequestAsync<PublishMerchantRequest, MerchantResponse>(request, cancellationToken);
        }

		/// <summary>
		/// The publish routes differ from their read routes only by the trailing publish segment,
		/// for example /promotions versus /promotions/publish.
		/// </summary>
		public async Task<PromotionsResponse> PublishPromotionsAsync(PublishPromotionsRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.BenefitsApiAddress}/promotions/publish";

			return await base.RequestAsync<PublishPromotionsRequest, PromotionsResponse>(request, cancellationToken);
		}
        
		public async Task<PromotionsResponse> GetPromotionsAsync(GetPromotionsRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.BenefitsApiAddress}/promotions";

			return await base.RequestAsync<GetPromotionsRequest, PromotionsResponse>(request, cancellationToken);
		}

		public async Task<PromotionResponse> GetPromotionAsync(GetPromotionRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            // PromotionId goes into the path as its string form, with no escaping here; for
            // example, PromotionId 42 gives BenefitsApiAddress followed by /promotions/42.
            request.ResourceUrl = $"{_settings.BenefitsApiAddress}/promotions/{request.PromotionId}";

			return await base.RequestAsync<GetPromotionRequest, PromotionResponse>(request, cancellationToken);
		}
        
		/// <summary>
		/// Shares GetCouponRequest with GetCouponByNameAsync but places neither MerchantId nor
		/// CouponName in the address, calling the plain coupons route.
		/// </summary>
		public async Task<CouponsResponse> GetCouponsAsync(GetCouponRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
			request.ResourceUrl = $"{_settings.BenefitsApiAddress}/coupons";

			return await base.RequestAsync<GetCouponRequest, CouponsResponse>(request, cancellationToken);
		}

		public async Task<CouponResponse> GetCouponByNameAsync(GetCouponRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
			// Both MerchantId and CouponName are nested into the path, merchant first. A coupon
			// name containing a slash would add an extra path segment, because nothing here
			// escapes it.
			request.ResourceUrl = $"{_settings.BenefitsApiAddress}/merchants/{request.MerchantId}/coupons/{request.CouponName}";

			return await base.RequestAsync<GetCouponRequest, CouponResponse>(request, cancellationToken);
		}
        
		/// <summary>
		/// No request field enters this address; the route is fixed.
		/// </summary>
		public async Task<LoyaltyCampaignCustomerExtractsResponse> GetLoyaltyCampaignCustomerExtractsAsync(GetLoyaltyCampaignCustomerExtractsRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
			request.ResourceUrl = $"{_settings.BenefitsApiAddress}/loyalty-campaigns/extracts";

			return await base.RequestAsync<GetLoyaltyCampaignCustomerExtractsRequest, LoyaltyCampaignCustomerExtractsResponse>(request, cancellationToken);
		}

		/// <summary>
		/// The four loyalty-campaign actions from here on differ only in the last route segment and
		/// the request type, and all of them return the plain Response type rather than a dedicated
		/// response class.
		/// </summary>
		public async Task<Response> ValidateLoyaltyCampaignAsync(ValidateLoyaltyCampaignRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
			request.ResourceUrl = $"{_settings.BenefitsApiAddress}/loyalty-campaigns/validate";

			return await base.RequestAsync<ValidateLoyaltyCampaignRequest, Response>(request, cancellationToken);
		}
        
		public async Task<Response> RedeemLoyaltyCampaignAsync(RedeemLoyaltyCampaignRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
			request.ResourceUrl = $"{_settings.BenefitsApiAddress}/loyalty-campaigns/redeem";

			return await base.RequestAsync<RedeemLoyaltyCampaignRequest, Response>(request, cancellationToken);
		}
        
        public async Task<Response> RewardLoyaltyCampaignAsync(RewardLoyaltyCampaignRequest request, CancellationToken cancellationToken = default)
        {
			if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
			request.ResourceUrl = $"{_settings.BenefitsApiAddress}/loyalty-campaigns/reward";

			return await base.RequestAsync<RewardLoyaltyCampaignRequest, Response>(request, cancellationToken);
		}
        
        public async Task<Response> ReverseLoyaltyCampaignAsync(ReverseLoyaltyCampaignRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();
            request.ResourceUrl = $"{_settings.BenefitsApiAddress}/loyalty-campaigns/reverse";

            return await base.RequestAsync<ReverseLoyaltyCampaignRequest, Response>(request, cancellationToken);
        }
	}
}
