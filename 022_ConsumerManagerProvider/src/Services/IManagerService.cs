/*
 * Declares the asynchronous contract a consumer uses for segment lookup, server time, email,
 * computer registration, customer records, fiscal customer data, server-side customer info,
 * subscriptions and their history, and up-sell offers. Each operation takes one request model from
 * Consumer.Manager.Provider.Models and returns a task of a response model, so a caller builds a
 * request, awaits the call and reads the response. Every method also accepts a CancellationToken
 * that defaults to default, which is CancellationToken.None, so cancellation is opt-in. No shared
 * state or required call order is expressed here, so any such rule lives in the implementation.
 */
using Consumer.Manager.Provider.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Manager.Provider.Services
{
	public interface IManagerService
	{
		/// <summary>
		/// Segments can be read as a whole list or one at a time, and the by-id call returns its
		/// own response type instead of reusing the list response.
		/// </summary>
		Task<GetAllSegmentsResponse> GetAllSegmentsAsync(GetAllSegmentsRequest request, CancellationToken cancellationToken = default);
		Task<GetSegmentByIdResponse> GetSegmentByIdAsync(GetSegmentByIdRequest request, CancellationToken cancellationToken = default);

		Task<GetCurrentDateTimeFromServerResponse> GetCurrentDateTimeFromServerAsync(GetCurrentDateTimeFromServerRequest request, CancellationToken cancellationToken = default);
		Task<SendEmailResponse> SendEmailAsync(SendEmailRequest request, CancellationToken cancellationToken = default);
		Task<SaveComputerResponse> SaveComputerAsync(SaveComputerRequest request, CancellationToken cancellationToken = default);
		Task<GetLoggedCustomerResponse> GetLoggedCustomerAsync(GetLoggedCustomerRequest request, CancellationToken cancellationToken = default);

		/// <summary>
		/// Both customer lookups return the same ExistingCustomerResponse and differ only in their
		/// request type, so one result handler can serve either lookup.
		/// </summary>
		Task<ExistingCustomerResponse> GetExistingCustomerByEmailHashAsync(GetExistingCustomerByEmailHashRequest request, CancellationToken cancellationToken = default);
		Task<ExistingCustomerResponse> GetExistingCustomerByMainDocumentHashAsync(GetExistingCustomerByMainDocumentHashRequest request, CancellationToken cancellationToken = default);

		Task<RegisterCustomerResponse> RegisterCustomerAsync(RegisterCustomerRequest request, CancellationToken cancellationToken = default);
		Task<UpdateCustomerResponse> UpdateCustomerAsync(UpdateCustomerRequest request, CancellationToken cancellationToken = default);
		/// <summary>
		/// The method name spells LatLong while its request and response types spell LatLon, so
		/// callers must use the LatLon model types with this method.
		/// </summary>
		Task<UpdateCustomerLatLonResponse> UpdateCustomerLatLongAsync(UpdateCustomerLatLonRequest request, CancellationToken cancellationToken = default);

		Task<ValidateNewCustomerKeyDataResponse> ValidateNewCustomerKeyDataAsync(ValidateNewCustomerKeyDataRequest request, CancellationToken cancellationToken = default);
		Task<ValidateCustomerResponse> ValidateCustomerAsync(ValidateCustomerRequest request, CancellationToken cancellationToken = default);

		/// <summary>
		/// SaveFiscalCustomerAsync answers with RegisterFiscalCustomerResponse rather than a type
		/// named after Save, so code reading its result must expect that type.
		/// </summary>
		Task<RegisterFiscalCustomerResponse> SaveFiscalCustomerAsync(SaveFiscalCustomerRequest request, CancellationToken cancellationToken = default);
		Task<GetFiscalCustomerResponse> GetFiscalCustomerAsync(GetFiscalCustomerRequest request, CancellationToken cancellationToken = default);
		Task<GetSignatureAcByCnpjResponse> GetSignatureAcByCnpjAsync(GetSignatureAcByCnpjRequest request, CancellationToken cancellationToken = default);

		/// <summary>
		/// Both lookups here and SaveCustomerInfoServerAsync below return
		/// CustomerInfoServerResponse, so a save hands back the same shape as a read.
		/// </summary>
		Task<CustomerInfoServerResponse> GetCustomerInfoServerAsync(GetCustomerInfoServerRequest request, CancellationToken cancellationToken = default);
		Task<CustomerInfoServerResponse> GetCustomerInfoServerByActivationIdAsync(GetCustomerInfoServerByActivationIdRequest request, CancellationToken cancellationToken = default);

		Task<CustomerInfoServerResponse> SaveCustomerInfoServerAsync(SaveCustomerInfoServerRequest request, CancellationToken cancellationToken = default);

		Task<ExtendSubscriptionResponse> ExtendSubscriptionAsync(ExtendSubscriptionRequest request, CancellationToken cancellationToken = default);
		/// <summary>
		/// ValidateCustomerLastValidSubscriptionAsync, BindSubscriptionComputerAsync and
		/// GetSubscriptionAsync share SubscriptionResponse, while ValidateSubscriptionAsync returns
		/// its own ValidateSubscriptionResponse.
		/// </summary>
		Task<SubscriptionResponse> ValidateCustomerLastValidSubscriptionAsync(ValidateCustomerLastValidSubscriptionRequest request, CancellationToken cancellationToken = default);
		Task<ValidateSubscriptionResponse> ValidateSubscriptionAsync(ValidateSubscriptionRequest request, CancellationToken cancellationToken = default);
		Task<SubscriptionResponse> BindSubscriptionComputerAsync(BindSubscriptionComputerRequest request, CancellationToken cancellationToken = default);
		Task<GetSubscriptionBoundComputerResponse> GetSubscriptionBoundComputerAsync(GetSubscriptionBoundComputerRequest request, CancellationToken cancellationToken = default);
		Task<SubscriptionResponse> GetSubscriptionAsync(GetSubscriptionRequest request, CancellationToken cancellationToken = default);
		/// <summary>
		/// GetSubscriptionEncryptedAsync and GetFreeEncryptedSubscriptionByCustomerHashAsync both
		/// return SubscriptionEncryptedResponse, whereas GetSubscriptionByCustomerHashAsync returns
		/// its own type.
		/// </summary>
		Task<SubscriptionEncryptedResponse> GetSubscriptionEncryptedAsync(GetSubscriptionEncryptedRequest request, CancellationToken cancellationToken = default);
		Task<GetSubscriptionByCustomerHashResponse> GetSubscriptionByCustomerHashAsync(GetSubscriptionByCustomerHashRequest request, CancellationToken cancellationToken = default);
		Task<GenerateFreeFullSubscriptionResponse> GenerateFreeFullSubscriptionAsync(GenerateFreeFullSubscriptionRequest request, CancellationToken cancellationToken = default);
		Task<SubscriptionEncryptedResponse> GetFreeEncryptedSubscriptionByCustomerHashAsync(GetFreeEncryptedSubscriptionByCustomerHashRequest request, CancellationToken cancellationToken = default);

		Task<RegisterSubscriptionHistoryResponse> RegisterSubscriptionHistoryAsync(RegisterSubscriptionHistoryRequest request, CancellationToken cancellationToken = default);

		/// <summary>
		/// An up-sell offer can be fetched through two different request types, each with its own
		/// response type, and answers are saved through a separate call.
		/// </summary>
		Task<GetUpSellOfferResponse> GetUpSellOfferAsync(GetUpSellOfferRequest request, CancellationToken cancellationToken = default);
		Task<GetUpSellOfferBySubscriptionIdResponse> GetUpSellOfferBySubscriptionIdAsync(GetUpSellOfferBySubscriptionIdRequest request, CancellationToken cancellationToken = default);
		Task<SaveAnswerUpSellOfferResponse> SaveAnswerUpSellOfferAsync(SaveAnswerUpSellOfferRequest request, CancellationToken cancellationToken = default);
	}
}
