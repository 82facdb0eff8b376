/*
 * Maps each manager API operation to one endpoint under ManagerApiAddress. Every method keeps the
 * same order: where required, reject a request whose HasAuthentication returns false with
 * UnauthorizedAccessException; then write the full URL into the request's ResourceUrl; then await
 * the inherited RequestAsync with that request and the cancellation token and return its typed
 * response. Settings are the only state the class holds. Because the URL is written onto the
 * caller's request object, a request reused across calls carries whichever URL was set last.
 */
using Consumer.Manager.Provider.Models;
using Consumer.Providers.Application.Services;
using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Manager.Provider.Services
{
    public class ManagerService : BaseService, IManagerService
    {
        /// <summary>
        /// Read on every call, so the address used is whatever the shared settings object holds
        /// when the call runs. A null address interpolates as an empty string, leaving a bare path
        /// such as /segments.
        /// </summary>
        private readonly ManagerSettings _settings;

        /// <summary>
        /// initOptions goes to BaseService untouched and defaults to null; IfoodGatewayService
        /// passes default instead, so only this service receives the callback given to
        /// ManagerClient.
        /// </summary>
        public ManagerService(ManagerSettings settings, IHttpClientFactory clientFactory, ILogger logger, Action<IBaseService> initOptions = null) : base(clientFactory, logger, initOptions)
        {
            _settings = settings;
        }

        /// <summary>
        /// No authentication check: any request gets its URL set and is passed to RequestAsync. The
        /// segment reads, the server time read, SaveComputerAsync, the two existing-customer
        /// lookups, RegisterCustomerAsync, the activation-id server-info read and the free
        /// encrypted subscription read are written this way.
        /// </summary>
        public async Task<GetAllSegmentsResponse> GetAllSegmentsAsync(GetAllSegmentsRequest request, CancellationToken cancellationToken = default)
        {
            // An address ending in /api gives .../api/segments; a trailing slash on the address
            // would give a double slash, since nothing here trims it.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/segments";

            // The awaited result is returned as is; this class adds no null, status or error
            // handling around RequestAsync.
            var response = await RequestAsync<GetAllSegmentsRequest, GetAllSegmentsResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetSegmentByIdResponse> GetSegmentByIdAsync(GetSegmentByIdRequest request, CancellationToken cancellationToken = default)
        {
            // Id is formatted into the last path segment, so an Id of 7 yields
            // {ManagerApiAddress}/segments/7.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/segments/{request.Id}";

            var response = await RequestAsync<GetSegmentByIdRequest, GetSegmentByIdResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetCurrentDateTimeFromServerResponse> GetCurrentDateTimeFromServerAsync(GetCurrentDateTimeFromServerRequest request, CancellationToken cancellationToken = default)
        {
            // A fixed path with nothing from the request in it, and no authentication check, like
            // the segment reads.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/utils/get-current-datetime";

            var response = await RequestAsync<GetCurrentDateTimeFromServerRequest, GetCurrentDateTimeFromServerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SendEmailResponse> SendEmailAsync(SendEmailRequest request, CancellationToken cancellationToken = default)
        {
            // The check runs before anything else, so a failing request throws with its
            // ResourceUrl untouched and RequestAsync is never reached; the same holds for every
            // guarded method below.
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.ManagerApiAddress}/utils/send-email";

            var response = await RequestAsync<SendEmailRequest, SendEmailResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SaveComputerResponse> SaveComputerAsync(SaveComputerRequest request, CancellationToken cancellationToken = default)
        {
            // Saved without an authentication check, the same as RegisterCustomerAsync.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/computers";

            var response = await RequestAsync<SaveComputerRequest, SaveComputerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetLoggedCustomerResponse> GetLoggedCustomerAsync(GetLoggedCustomerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // The path holds no customer identifier, unlike the hash-based lookups that follow.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/logged";

            var response = await RequestAsync<GetLoggedCustomerRequest, GetLoggedCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<ExistingCustomerResponse> GetExistingCustomerByEmailHashAsync(GetExistingCustomerByEmailHashRequest request, CancellationToken cancellationToken = default)
        {
            // Each existing-customer lookup puts its hash straight into the path: an EmailHash of
            // abc gives {ManagerApiAddress}/customers/by-email/abc. Both return
            // ExistingCustomerResponse; the main-document variant uses the
            // existing-by-main-document segment instead.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/by-email/{request.EmailHash}";

            var response = await RequestAsync<GetExistingCustomerByEmailHashRequest, ExistingCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<ExistingCustomerResponse> GetExistingCustomerByMainDocumentHashAsync(GetExistingCustomerByMainDocumentHashRequest request, CancellationToken cancellationToken = default)
        {
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/existing-by-main-document/{request.MainDocumentHash}";

            var response = await RequestAsync<GetExistingCustomerByMainDocumentHashRequest, ExistingCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<RegisterCustomerResponse> RegisterCustomerAsync(RegisterCustomerRequest request, CancellationToken cancellationToken = default)
        {
            // No authentication check, so registration goes ahead for a request whose
            // HasAuthentication is false; it shares its URL with UpdateCustomerAsync.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers";

            var response = await RequestAsync<RegisterCustomerRequest, RegisterCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<UpdateCustomerResponse> UpdateCustomerAsync(UpdateCustomerRequest request, CancellationToken cancellationToken = default)
        {
            // Shares the /customers URL with RegisterCustomerAsync; here the two differ only in
            // this authentication check and in their request and response types.
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers";

            var response = await RequestAsync<UpdateCustomerRequest, UpdateCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<UpdateCustomerLatLonResponse> UpdateCustomerLatLongAsync(UpdateCustomerLatLonRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // The method name says LatLong, but the request and response types and the path
            // segment use LatLon.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/lat-lon";

            var response = await RequestAsync<UpdateCustomerLatLonRequest, UpdateCustomerLatLonResponse>(request, cancellationToken);

            return response;
        }

        public async Task<ValidateNewCustomerKeyDataResponse> ValidateNewCustomerKeyDataAsync(ValidateNewCustomerKeyDataRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Validation paths differ by segment: validate-customer-key-data for new key data,
            // validate for an existing customer.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/validate-customer-key-data";

            var response = await RequestAsync<ValidateNewCustomerKeyDataRequest, ValidateNewCustomerKeyDataResponse>(request, cancellationToken);

            return response;
        }

        public async Task<ValidateCustomerResponse> ValidateCustomerAsync(ValidateCustomerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/validate";

            var response = await RequestAsync<ValidateCustomerRequest, ValidateCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<RegisterFiscalCustomerResponse> SaveFiscalCustomerAsync(SaveFiscalCustomerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/fiscal";

            var response = await RequestAsync<SaveFiscalCustomerRequest, RegisterFiscalCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetFiscalCustomerResponse> GetFiscalCustomerAsync(GetFiscalCustomerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Same URL as SaveFiscalCustomerAsync; the two differ here only in request and
            // response types, and the save returns RegisterFiscalCustomerResponse.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/fiscal";

            var response = await RequestAsync<GetFiscalCustomerRequest, GetFiscalCustomerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetSignatureAcByCnpjResponse> GetSignatureAcByCnpjAsync(GetSignatureAcByCnpjRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Extends the fiscal path with the Cnpj, so a Cnpj of 123 gives
            // {ManagerApiAddress}/customers/fiscal/123.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/fiscal/{request.Cnpj}";

            var response = await RequestAsync<GetSignatureAcByCnpjRequest, GetSignatureAcByCnpjResponse>(request, cancellationToken);

            return response;
        }

        public async Task<CustomerInfoServerResponse> GetCustomerInfoServerAsync(GetCustomerInfoServerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // All three server-info methods return CustomerInfoServerResponse; this read names no
            // customer in its path.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/server-info/customer";

            var response = await RequestAsync<GetCustomerInfoServerRequest, CustomerInfoServerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<CustomerInfoServerResponse> GetCustomerInfoServerByActivationIdAsync(GetCustomerInfoServerByActivationIdRequest request, CancellationToken cancellationToken = default)
        {
            // The only server-info call without an authentication check; an ActivationId of 5
            // gives {ManagerApiAddress}/customers/server-info/activation/5.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/server-info/activation/{request.ActivationId}";

            var response = await RequestAsync<GetCustomerInfoServerByActivationIdRequest, CustomerInfoServerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<CustomerInfoServerResponse> SaveCustomerInfoServerAsync(SaveCustomerInfoServerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Saving uses the bare /customers/server-info path, with neither the /customer nor the
            // /activation suffix of the reads.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/customers/server-info";

            var response = await RequestAsync<SaveCustomerInfoServerRequest, CustomerInfoServerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<ExtendSubscriptionResponse> ExtendSubscriptionAsync(ExtendSubscriptionRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // The subscription calls all live under /subscriptions, and every one except
            // GetFreeEncryptedSubscriptionByCustomerHashAsync checks authentication.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/financial/extend";

            var response = await RequestAsync<ExtendSubscriptionRequest, ExtendSubscriptionResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SubscriptionResponse> ValidateCustomerLastValidSubscriptionAsync(ValidateCustomerLastValidSubscriptionRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Returns the same SubscriptionResponse type as BindSubscriptionComputerAsync and
            // GetSubscriptionAsync.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/last-valid";

            var response = await RequestAsync<ValidateCustomerLastValidSubscriptionRequest, SubscriptionResponse>(request, cancellationToken);

            return response;
        }

        public async Task<ValidateSubscriptionResponse> ValidateSubscriptionAsync(ValidateSubscriptionRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Uses /subscriptions/validate, distinct from the last-valid path above, and returns
            // its own response type.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/validate";

            var response = await RequestAsync<ValidateSubscriptionRequest, ValidateSubscriptionResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SubscriptionResponse> BindSubscriptionComputerAsync(BindSubscriptionComputerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Binding a computer returns a full SubscriptionResponse rather than a bind-specific
            // type.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/bind-computer";

            var response = await RequestAsync<BindSubscriptionComputerRequest, SubscriptionResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetSubscriptionBoundComputerResponse> GetSubscriptionBoundComputerAsync(GetSubscriptionBoundComputerRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Three lookups place SubscriptionHash in the path under different segments:
            // computer-bound/{hash} here, the bare {hash} in GetSubscriptionAsync and
            // encrypted/{hash} in GetSubscriptionEncryptedAsync.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/computer-bound/{request.SubscriptionHash}";

            var response = await RequestAsync<GetSubscriptionBoundComputerRequest, GetSubscriptionBoundComputerResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SubscriptionResponse> GetSubscriptionAsync(GetSubscriptionRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // A hash of h1 gives {ManagerApiAddress}/subscriptions/h1.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/{request.SubscriptionHash}";

            var response = await RequestAsync<GetSubscriptionRequest, SubscriptionResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SubscriptionEncryptedResponse> GetSubscriptionEncryptedAsync(GetSubscriptionEncryptedRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Returns SubscriptionEncryptedResponse, the same type as the free-encrypted read
            // further down.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/encrypted/{request.SubscriptionHash}";

            var response = await RequestAsync<GetSubscriptionEncryptedRequest, SubscriptionEncryptedResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetSubscriptionByCustomerHashResponse> GetSubscriptionByCustomerHashAsync(GetSubscriptionByCustomerHashRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Unlike the other subscription lookups, the value formatted into the path is
            // IncludeChildren, not a hash.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/customer/{request.IncludeChildren}";

            var response = await RequestAsync<GetSubscriptionByCustomerHashRequest, GetSubscriptionByCustomerHashResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GenerateFreeFullSubscriptionResponse> GenerateFreeFullSubscriptionAsync(GenerateFreeFullSubscriptionRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/generate-free-full-subscription";

            var response = await RequestAsync<GenerateFreeFullSubscriptionRequest, GenerateFreeFullSubscriptionResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SubscriptionEncryptedResponse> GetFreeEncryptedSubscriptionByCustomerHashAsync(GetFreeEncryptedSubscriptionByCustomerHashRequest request, CancellationToken cancellationToken = default)
        {
            // No authentication check and a fixed path with no hash in it; the response type is
            // the one GetSubscriptionEncryptedAsync also returns.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/free-encrypted/by-customer-hash";

            var response = await RequestAsync<GetFreeEncryptedSubscriptionByCustomerHashRequest, SubscriptionEncryptedResponse>(request, cancellationToken);

            return response;
        }

        public async Task<RegisterSubscriptionHistoryResponse> RegisterSubscriptionHistoryAsync(RegisterSubscriptionHistoryRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // History is written under /subscriptions/history with authentication required, like
            // the other subscription writes.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/subscriptions/history";

            var response = await RequestAsync<RegisterSubscriptionHistoryRequest, RegisterSubscriptionHistoryResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetUpSellOfferResponse> GetUpSellOfferAsync(GetUpSellOfferRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Shares the /upselloffers URL with SaveAnswerUpSellOfferAsync; here the two differ
            // only in request and response types.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/upselloffers";

            var response = await RequestAsync<GetUpSellOfferRequest, GetUpSellOfferResponse>(request, cancellationToken);

            return response;
        }

        public async Task<GetUpSellOfferBySubscriptionIdResponse> GetUpSellOfferBySubscriptionIdAsync(GetUpSellOfferBySubscriptionIdRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // SubscriptionId is nullable: 42 gives
            // {ManagerApiAddress}/upselloffers/by-subscription/42, while null keeps the empty
            // suffix, so the URL ends at by-subscription with no trailing slash.
            var paramSubscriptionId = string.Empty;
            if (request.SubscriptionId.HasValue) paramSubscriptionId = $"/{request.SubscriptionId}";

            request.ResourceUrl = $"{_settings.ManagerApiAddress}/upselloffers/by-subscription{paramSubscriptionId}";

            var response = await RequestAsync<GetUpSellOfferBySubscriptionIdRequest, GetUpSellOfferBySubscriptionIdResponse>(request, cancellationToken);

            return response;
        }

        public async Task<SaveAnswerUpSellOfferResponse> SaveAnswerUpSellOfferAsync(SaveAnswerUpSellOfferRequest request, CancellationToken cancellationToken = default)
        {
            if (!request.HasAuthentication()) throw new UnauthorizedAccessException();

            // Same URL as GetUpSellOfferAsync, with the authentication check kept in both.
            request.ResourceUrl = $"{_settings.ManagerApiAddress}/upselloffers";

            var response = await RequestAsync<SaveAnswerUpSellOfferRequest, SaveAnswerUpSellOfferResponse>(request, cancellationToken);

            return response;
        }
    }
}
