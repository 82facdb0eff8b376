/*
 * Wraps two remote management-service clients behind task-returning methods that each build a
 * request, call the client, and turn the reply into the application's DTOs or result wrappers.
 * Authenticated calls first obtain an access token from the callback held in the options; the rest
 * send only caller data. Most methods use HasError and the HTTP status to fill an
 * ApiResponseResult or SingleResponse, and inside their try blocks they turn exceptions into
 * exception-based results. Another group returns null or false on failure and lets exceptions
 * reach the caller. Two methods skip the clients and issue raw HTTP GET requests with Basic
 * authorization to an address taken from an environment variable.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Core.Json;
using Consumer.Manager.Provider;
using Consumer.Manager.Provider.Models;
using Consumer.Manager.Provider.Models.TecnoSpeedManager;
using Consumer.Providers.Application.Models;
using Consumer.Utils.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using CALVONO.Common;
using CALVONO.Gestor.Dto;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CALVONO.Gestor.ApiServices.Api
{
    /// <summary>
    /// After construction an instance changes none of its own state. Calls only read the three
    /// readonly fields, and each authenticated call fetches its own token, so no token or response
    /// is carried from one call to the next.
    /// </summary>
    public class ManagerApi
    {
        /// <summary>
        /// Only the access-token callback is read from these options anywhere in this class.
        /// </summary>
        private readonly ManagerApiOptions _apiOptions;
        /// <summary>
        /// Client for the customer, subscription, computer, fiscal, e-mail and up-sell endpoints,
        /// reached through its Manager property.
        /// </summary>
        private readonly IManagerClient _managerClient;
        /// <summary>
        /// Second client, used for the SaaS state, city, group, company and certificate endpoints.
        /// </summary>
        private readonly ITecnoSpeedManagerClient _tecnoSpeedManagerClient;

        public ManagerApi(ManagerApiOptions apiOptions)
        {
            // Stored without a null check, so a null options object only fails once a method first
            // asks for a token.
            _apiOptions = apiOptions;
            var managerSettings = ManagerApiConfig.GetApiSettings();

            // Both clients are created once, here, from the settings that
            // ManagerApiConfig.GetApiSettings returns. Every later call reuses them.
            _managerClient = ManagerClient.CreateClient(ManagerApiConfig.GetApiSettings());
            _tecnoSpeedManagerClient = TecnoSpeedManagerClient.CreateClient(managerSettings);
        }

        /// <summary>
        /// Invokes the options callback again on every call and caches nothing here. A callback
        /// that renews an expired token therefore takes effect on the very next request.
        /// </summary>
        private async Task<string> ObterTokenInternalAsync()
        {
            return await _apiOptions.GetAccessTokenCallback?.Invoke();
        }

        /// <summary>
        /// Fetches the customer tied to the current token and maps it to ClienteDto. The logger is
        /// optional: with null, every WriteLog and WriteError call is skipped by the
        /// null-conditional operator. Success results carry the HTTP status as an int, the mapped
        /// customer and the server's Message. Error results carry ErrorMessage instead.
        /// </summary>
        public async Task<ApiResponseResult<ClienteDto>> GetLoggedCustomerAsync(ILogger logger = null)
        {
            try
            {
                var token = await ObterTokenInternalAsync();
                // The source is local to this call, and nothing in this method cancels it, so its
                // token never stops the request on its own. The other methods that create a source
                // follow the same pattern.
                var cancellationToken = new CancellationTokenSource();
                var request = new GetLoggedCustomerRequest(token);

                // The request entry logs only its tag and an empty payload, so the token is not
                // written into this entry.
                logger?.WriteLog(EntryStatus.OK, "GetLoggedCustomerAsync:Request", string.Empty, null, null);

                var response = await _managerClient.Manager.GetLoggedCustomerAsync(request, cancellationToken.Token);

                // The whole response is serialized to JSON only for the log entry below. This runs
                // even when logger is null.
                var jsonResponse = Consumer.Core.Json.JsonExtensions.ToJson(response);
                logger?.WriteLog(EntryStatus.OK, "GetLoggedCustomerAsync:Response", jsonResponse, null, null);

                // HasError alone decides the branch. The numeric status is copied on both paths,
                // so a caller can still tell, for example, 401 from 500.
                if (!response.HasError())
                {
                    return new ApiResponseResult<ClienteDto>((int)response.StatusCode)
                    {
                        Model = response.CustomerToClienteDto(),
                        Success = true,
                        Message = response.Message
                    };
                }
                else
                {
                    // The log records both the status and Message, but the returned result exposes
                    // ErrorMessage, which can hold different text.
                    logger?.WriteLog(EntryStatus.Error, $"GetLoggedCustomerAsync:StatusCodeError", $"Http status code: {response.StatusCode}; Message: {response.Message}", null, null);
                    return new ApiResponseResult<ClienteDto>((int)response.StatusCode)
                    {
                        Success = false,
                        Message = response.ErrorMessage
                    };
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // UnauthorizedAccessException is caught separately only to give it its own log
                // tag. The result is built the same way as for any other exception.
                logger?.WriteError(ex, $"GetLoggedCustomerAsync:UnauthorizedAccessException");
                return new ApiResponseResult<ClienteDto>(ex);
            }
            catch (Exception ex)
            {
                logger?.WriteError(ex, $"GetLoggedCustomerAsync:Exception");
                return new ApiResponseResult<ClienteDto>(ex);
            }
        }

        /// <summary>
        /// Lists segments without a token. Returns null when the response has an error. Nothing
        /// here catches exceptions, so client or network failures reach the caller.
        /// </summary>
        public async Task<IEnumerable<SegmentoDto>> GetSegmentsAsync()
        {
            IEnumerable<SegmentoDto> result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new GetAllSegmentsRequest();
            var response = await _managerClient.Manager.GetAllSegmentsAsync(request, cancellationToken.Token);

            if (!response.HasError())
            {
                IEnumerable<Segment> segments = response.Segments;
                // Conversion to SegmentoDto happens only on the success path, so the null return
                // is the only failure signal.
                result = segments.SegmentsToSegmentoDto();

            }
            return result;
        }

        /// <summary>
        /// Lists the subscriptions linked to the token's customer. includeChildren is passed to the
        /// request unchanged. Token retrieval sits inside the try, so a failing token callback also
        /// becomes an exception-based result instead of a thrown exception.
        /// </summary>
        public async Task<ApiResponseResult<IEnumerable<LicencaDto>>> GetSubscriptionByCustomerHashAsync(bool includeChildren)
        {
            ApiResponseResult<IEnumerable<LicencaDto>> result = null;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var request = new GetSubscriptionByCustomerHashRequest(await ObterTokenInternalAsync(), includeChildren);
                var response = await _managerClient.Manager.GetSubscriptionByCustomerHashAsync(request, cancellationToken.Token);

                if (!response.HasError())
                {
                    IEnumerable<SubscriptionResponse> subscriptions = response.Subscriptions;
                    result = new ApiResponseResult<IEnumerable<LicencaDto>>((int)response.StatusCode)
                    {
                        Success = true,
                        Model = subscriptions.SubscriptionsToLicencaDto()
                    };
                }
                else
                {
                    result = new ApiResponseResult<IEnumerable<LicencaDto>>((int)response.StatusCode)
                    {
                        Success = false,
                        Message = response.ErrorMessage
                    };
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<IEnumerable<LicencaDto>>(ex);
            }
            return result;
        }

        /// <summary>
        /// Obtem a licença do cliente com base no identificador informado.
        /// </summary>
        public async Task<ApiResponseResult<LicencaDto>> GetSubscriptionAsync(int subscriptionId)
        {
            // The subscription id is sent as Helper.Base64Encode applied to its decimal text. For
            // example, 42 is sent as the encoding of the string "42", not of the integer's bytes.
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var subscriptionHash = Helper.Base64Encode(subscriptionId.ToString());
                var getSubscriptionRequest = new GetSubscriptionRequest(await ObterTokenInternalAsync(), subscriptionHash);
                var subscription = await _managerClient.Manager.GetSubscriptionAsync(getSubscriptionRequest, cancellationToken.Token);
                // A response with no error but an empty Id still counts as failure. The else
                // branch then returns Success false with ErrorMessage, which may itself be empty.
                if (!subscription.HasError() && !subscription.Id.IsNullOrEmpty())
                {
                    return new ApiResponseResult<LicencaDto>((int)subscription.StatusCode)
                    {
                        Success = true,
                        Message = subscription.Message,
                        Model = subscription.SubscriptionToLicencaDto()
                    };
                }
                else
                {
                    return new ApiResponseResult<LicencaDto>((int)subscription.StatusCode)
                    {
                        Success = false,
                        Message = subscription.ErrorMessage
                    };
                }
            }
            catch (Exception ex)
            {
                return new ApiResponseResult<LicencaDto>(ex);
            }
        }

        /// <summary>
        /// Asks the server for the customer's last valid subscription for a given computer id and
        /// client version string.
        /// </summary>
        public async Task<ApiResponseResult<LicencaDto>> ValidateCustomerLastValidSubscriptionAsync(int? computerId, string currentVersion)
        {
            // Without a computer id no request is sent. The parameterless result is returned as
            // built, carrying whatever defaults ApiResponseResult gives it.
            if (!computerId.HasValue)
            {
                return new ApiResponseResult<LicencaDto>();
            }

            ApiResponseResult<LicencaDto> result = null;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var request = new ValidateCustomerLastValidSubscriptionRequest(await ObterTokenInternalAsync(), computerId, currentVersion);
                var response = await _managerClient.Manager.ValidateCustomerLastValidSubscriptionAsync(request, cancellationToken.Token);
                // The status is stored before branching, so success and error results both carry
                // it.
                result = new ApiResponseResult<LicencaDto>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    // A successful call whose Id is empty still reports Success true but leaves
                    // Model unset, so callers must check Model as well as Success.
                    if (!response.Id.IsNullOrEmpty())
                    {
                        result.Model = response.SubscriptionToLicencaDto();
                    }
                }
                else
                {
                    // Message becomes an empty string, not null, when the server supplies no
                    // ErrorMessage.
                    var error = "";
                    if (!response.ErrorMessage.IsNullOrEmpty())
                    {
                        error = response.ErrorMessage;
                    }
                    result.Success = false;
                    result.Message = error;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<LicencaDto>(ex);
            }
            return result;
        }


        /// <summary>
        /// Fetches an encrypted free subscription for a caller-supplied customer hash; no token is
        /// sent. Success needs both no error and a non-empty SSC. An error-free reply with an empty
        /// SSC is reported as failure, with an empty message unless ErrorMessage has text.
        /// </summary>
        public async Task<ApiResponseResult<SPackage>> GetFreeEncryptedSubscriptionByCustomerHashAsync(string customerHash)
        {
            ApiResponseResult<SPackage> result;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var request = new GetFreeEncryptedSubscriptionByCustomerHashRequest(customerHash);
                var response = await _managerClient.Manager.GetFreeEncryptedSubscriptionByCustomerHashAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<SPackage>((int)response.StatusCode);
                if (!response.HasError() && !response.SSC.IsNullOrEmpty())
                {
                    result.Success = true;
                    // SubscriptionEncryptedToSPackage turns the encrypted reply into the SPackage
                    // handed to the caller.
                    result.Model = response.SubscriptionEncryptedToSPackage();
                }
                else
                {
                    var error = "";
                    if (!response.ErrorMessage.IsNullOrEmpty())
                    {
                        error = response.ErrorMessage;
                    }
                    result.Success = false;
                    result.Message = error;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<SPackage>(ex);
            }
            return result;
        }

        /// <summary>
        /// Same success rule as the free variant, non-empty SSC and no error, but authenticated.
        /// Here the caller passes an already-encoded subscription hash, whereas
        /// GetSubscriptionAsync encodes an int itself.
        /// </summary>
        public async Task<ApiResponseResult<SPackage>> GetSubscriptionEncryptedAsync(string subscriptionHash)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<SPackage> result;
            try
            {
                var request = new GetSubscriptionEncryptedRequest(await ObterTokenInternalAsync(), subscriptionHash);
                var response = await _managerClient.Manager.GetSubscriptionEncryptedAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<SPackage>((int)response.StatusCode);
                if (!response.HasError() && !response.SSC.IsNullOrEmpty())
                {
                    result.Success = true;
                    result.Model = response.SubscriptionEncryptedToSPackage();
                }
                else
                {
                    var error = "";
                    if (!response.ErrorMessage.IsNullOrEmpty())
                    {
                        error = response.ErrorMessage;
                    }
                    result.Success = false;
                    result.Message = error;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<SPackage>(ex);
            }
            return result;
        }

        /// <summary>
        /// Saves a computer record. The request is built from the DTO alone, with no token. On
        /// success the result carries the mapped computer and the server's Message.
        /// </summary>
        public async Task<ApiResponseResult<ComputerDto>> SaveComputerAsync(ComputerDto computer)
        {
            ApiResponseResult<ComputerDto> result;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var request = computer.ComputerDtoToSaveComputerRequest();
                var response = await _managerClient.Manager.SaveComputerAsync(request, cancellationToken.Token);

                result = new ApiResponseResult<ComputerDto>((int)response.StatusCode);

                if (!response.HasError())
                {
                    result.Success = true;
                    result.Model = response.SaveComputerResponseToComputerDto();
                    result.Message = response.Message;
                }
                else
                {
                    // Error text precedence is ErrorMessage, then Message, then an empty string.
                    // For example, Message "x" with ErrorMessage "y" gives "y"; Message "x" with
                    // ErrorMessage null gives "x"; both empty gives "".
                    var error = "";
                    if (!response.Message.IsNullOrEmpty())
                    {
                        error = response.Message;
                    }



                    if (!response.ErrorMessage.IsNullOrEmpty())
                    {
                        error = response.ErrorMessage;
                    }
                    result.Success = false;
                    result.Message = error;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<ComputerDto>(ex);
            }
            return result;
        }

        /// <summary>
        /// Links a subscription to a computer. Both ids are encoded as their decimal text, the same
        /// way GetSubscriptionAsync does it. bypassConsumirAtivacao goes to the request unchanged
        /// and defaults to false. On success Model is true; on failure Model keeps its default.
        /// </summary>
        public async Task<ApiResponseResult<bool>> BindSubscriptionComputerAsync(int subscriptionId, int computerId, bool bypassConsumirAtivacao = false)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<bool> result;
            try
            {
                var subscriptionHash = Helper.Base64Encode(subscriptionId.ToString());
                var computerHash = Helper.Base64Encode(computerId.ToString());

                var request = new BindSubscriptionComputerRequest(await ObterTokenInternalAsync(), subscriptionHash, computerHash, bypassConsumirAtivacao);
                var response = await _managerClient.Manager.BindSubscriptionComputerAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<bool>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    result.Model = true;
                    result.Message = response.Message;
                }
                else
                {
                    // Same precedence as in SaveComputerAsync: a non-empty ErrorMessage replaces
                    // Message, and with neither the message is "".
                    var error = "";
                    if (!response.Message.IsNullOrEmpty())
                    {
                        error = response.Message;
                    }

                    if (!response.ErrorMessage.IsNullOrEmpty())
                    {
                        error = response.ErrorMessage;
                    }
                    result.Success = false;
                    result.Message = error;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<bool>(ex);
            }
            return result;
        }

        /// <summary>
        /// Asks which computer is bound to a subscription, encoding the id as its decimal text.
        /// </summary>
        public async Task<ApiResponseResult<int?>> GetSubscriptionBoundComputerAsync(int subscriptionId)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<int?> result;
            try
            {
                var subscriptionHash = Helper.Base64Encode(subscriptionId.ToString());
                var request = new GetSubscriptionBoundComputerRequest(await ObterTokenInternalAsync(), subscriptionHash);
                var response = await _managerClient.Manager.GetSubscriptionBoundComputerAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<int?>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    // ComputerId is copied as is, so a successful call can still return a null
                    // Model.
                    result.Model = response.ComputerId;
                }
                else
                {
                    var error = "";
                    if (!response.ErrorMessage.IsNullOrEmpty())
                    {
                        error = response.ErrorMessage;
                    }
                    result.Success = false;
                    result.Message = error;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<int?>(ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the server's current time, or null. Any status other than 200 gives null, and
        /// the empty catch turns every exception into null as well, including a failed
        /// deserialization. A null result therefore cannot tell a network failure from a server
        /// refusal.
        /// </summary>
        public async Task<DateTime?> GetCurrentDateTimeFromServerAsync()
        {
            DateTime? result = null;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var request = new GetCurrentDateTimeFromServerRequest();
                var response = await _managerClient.Manager.GetCurrentDateTimeFromServerAsync(request, cancellationToken.Token);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The JSON body is deserialized straight into a DateTime. Any offset or kind
                    // handling is left to the Deserialize extension.
                    result = response.JsonResponse.Deserialize<DateTime>();
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Checks whether a customer exists for an e-mail address. The address is encoded with
        /// Helper.Base64Encode before sending, and no token is used.
        /// </summary>
        public async Task<ApiResponseResult<bool>> GetExistingCustomerByEmailHashAsync(string email)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<bool> result = default;
            try
            {
                var request = new GetExistingCustomerByEmailHashRequest(Helper.Base64Encode(email));
                var response = await _managerClient.Manager.GetExistingCustomerByEmailHashAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<bool>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    // Success means the call worked. Model holds the server's Exists flag, so
                    // Success true with Model false means the server reported no match.
                    result.Model = response.Exists;
                }
                else
                {
                    result.Success = false;
                    result.Message = response.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<bool>(ex);
            }
            return result;
        }

        /// <summary>
        /// Registers a new customer from the DTO. Like the e-mail check, it runs without a token.
        /// On success Model holds the customer as returned by the server.
        /// </summary>
        public async Task<ApiResponseResult<ClienteDto>> RegisterCustomerAsync(ClienteDto customer)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<ClienteDto> result = null;
            try
            {
                var request = customer.ClienteDtoToCustomerRequest();
                var response = await _managerClient.Manager.RegisterCustomerAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<ClienteDto>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    result.Model = response.CustomerToClienteDto();
                }
                else
                {
                    result.Success = false;
                    result.Message = response.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<ClienteDto>(ex);
            }
            return result;
        }

        /// <summary>
        /// Updates the token's customer using fixed converter arguments: isMain true and
        /// subscription id 0.
        /// </summary>
        public async Task<ApiResponseResult<ClienteDto>> UpdateCustomerAsync(ClienteDto customer)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<ClienteDto> result = null;
            try
            {
                string token = await ObterTokenInternalAsync();
                var request = ManagerApiConverter.ClienteDtoToUpdateCustomerRequest(true, 0, customer, token);
                // Set after conversion, so whatever the converter put in OnlyCustomer is
                // overridden with true.
                request.OnlyCustomer = true;
                var response = await _managerClient.Manager.UpdateCustomerAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<ClienteDto>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    result.Model = response.CustomerToClienteDto();
                }
                else
                {
                    // Unlike the three-argument overload, failures become exception-based results.
                    // A 400 wraps ErrorMessage in RuleValidationException, and any other status
                    // wraps it in a plain Exception. Either one replaces the status-code result
                    // built above.
                    if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        result = new ApiResponseResult<ClienteDto>(new RuleValidationException(response.ErrorMessage));
                    }
                    else
                    {
                        result = new ApiResponseResult<ClienteDto>(new Exception(response.ErrorMessage));
                    }
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<ClienteDto>(ex);
            }
            return result;
        }

        /// <summary>
        /// Asks the server to create a free full subscription for the computer. The request is
        /// built from the DTO plus the token, and Model is the generated subscription hash string.
        /// </summary>
        public async Task<ApiResponseResult<string>> GenerateFreeFullSubscriptionAsync(ComputerDto computer)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<string> result;
            try
            {
                var token = await ObterTokenInternalAsync();
                var request = computer.ComputerDtoToGenerateFreeFullSubscriptionRequest(token);
                var response = await _managerClient.Manager.GenerateFreeFullSubscriptionAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<string>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    result.Model = response.GeneratedSubscriptionHash;
                }
                else
                {
                    result.Success = false;
                    result.Message = response.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<string>(ex);
            }
            return result;
        }

        /// <summary>
        /// Success only reports that the call worked; the validity verdict is in Model. For
        /// example, Success true with Model false means the server answered and judged the
        /// subscription invalid.
        /// </summary>
        public async Task<ApiResponseResult<bool>> ValidateSubscriptionAsync(AssinaturaCompletaDto subscription)
        {
            var cancellationToken = new CancellationTokenSource();
            try
            {
                string token = await ObterTokenInternalAsync();
                var request = subscription.AssinaturaCompletaDtoToValidateSubscriptionRequest(token);
                var response = await _managerClient.Manager.ValidateSubscriptionAsync(request, cancellationToken.Token);
                if (!response.HasError())
                {
                    return new ApiResponseResult<bool>((int)response.StatusCode)
                    {
                        Model = response.IsValid,
                        Success = true
                    };
                }
                else
                {
                    return new ApiResponseResult<bool>((int)response.StatusCode)
                    {
                        Success = false,
                        Message = response.ErrorMessage
                    };
                }
            }
            catch (Exception ex)
            {
                return new ApiResponseResult<bool>(ex);
            }
        }

        /// <summary>
        /// Overload that lets the caller choose isMain and subscriptionId. Failures come back as
        /// Success false with ErrorMessage, not as exception-based results, and OnlyCustomer is
        /// left as the converter sets it.
        /// </summary>
        public async Task<ApiResponseResult<ClienteDto>> UpdateCustomerAsync(bool isMain, int subscriptionId, ClienteDto customer)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<ClienteDto> result = null;
            try
            {
                var token = await ObterTokenInternalAsync();
                var request = ManagerApiConverter.ClienteDtoToUpdateCustomerRequest(isMain, subscriptionId, customer, token);
                var response = await _managerClient.Manager.UpdateCustomerAsync(request, cancellationToken.Token);
                result = new ApiResponseResult<ClienteDto>((int)response.StatusCode);
                if (!response.HasError())
                {
                    result.Success = true;
                    result.Model = response.CustomerToClienteDto();
                }
                else
                {
                    result.Success = false;
                    result.Message = response.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<ClienteDto>(ex);
            }
            return result;
        }

        /// <summary>
        /// Checks a prospective customer's e-mail and main document against the server. A null
        /// customerKeys throws inside the try and comes back as an exception-based result.
        /// </summary>
        public async Task<ApiResponseResult<ClienteDto>> ValidateNewCustomerKeyDataAsync(ChavesClienteDto customerKeys)
        {
            ApiResponseResult<ClienteDto> result = null;
            try
            {
                var cancellationToken = new CancellationTokenSource();
                var request = new ValidateNewCustomerKeyDataRequest(await ObterTokenInternalAsync(), customerKeys.Email, customerKeys.DocumentoPrincipal);

                var response = await _managerClient.Manager.ValidateNewCustomerKeyDataAsync(request, cancellationToken.Token);
                if (!response.HasError())
                {
                    result = new ApiResponseResult<ClienteDto>((int)response.StatusCode)
                    {
                        Model = response.CustomerToClienteDto(),
                        Success = true,
                        Message = response.Message
                    };
                }
                else
                {
                    result = new ApiResponseResult<ClienteDto>((int)response.StatusCode)
                    {
                        Success = false,
                        Message = response.ErrorMessage
                    };
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<ClienteDto>(ex);
            }
            return result;
        }

        /// <summary>
        /// Sends the customer's latitude and longitude, converted with ToDecimal. Returns the
        /// server's Success flag only when there is no error, otherwise false. There is no catch,
        /// so exceptions from the token, the conversion or the client reach the caller.
        /// </summary>
        public async Task<bool> UpdateCustomerLatLongAsync(ClienteDto customer)
        {
            bool result = false;
            var cancellationToken = new CancellationTokenSource();
            var request = new UpdateCustomerLatLonRequest(await ObterTokenInternalAsync(), customer.Lat.ToDecimal(), customer.Lon.ToDecimal());
            var response = await _managerClient.Manager.UpdateCustomerLatLongAsync(request, cancellationToken.Token);

            if (!response.HasError())
            {
                result = response.Success;
            }

            return result;
        }

        /// <summary>
        /// Lists states through the second client. Only status 200 yields a list; any other status
        /// yields null. HasError is not checked here, unlike the register methods, and exceptions
        /// are not caught.
        /// </summary>
        public async Task<List<SaaSUfDto>> GetStatesTecnoSpeedAsync()
        {
            List<SaaSUfDto> result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new GetStatesTecnoSpeedRequest(await ObterTokenInternalAsync());
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.GetStatesTecnoSpeedAsync(request, cancellationToken.Token);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                result = response.States.StatesTecnoSpeedToSaaSUfDto();
            }
            return result;
        }

        /// <summary>
        /// Same shape as the state list: 200 yields the mapped cities, anything else null, and
        /// exceptions propagate.
        /// </summary>
        public async Task<List<SaaSCidadeDto>> GetCitiesTecnoSpeedAsync()
        {
            List<SaaSCidadeDto> result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new GetCitiesTecnoSpeedRequest(await ObterTokenInternalAsync());
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.GetCitiesTecnoSpeedAsync(request, cancellationToken.Token);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                result = response.Cities.CitiesTecnoSpeedToSaaSCidadeDto();
            }
            return result;
        }

        /// <summary>
        /// Registers a company group from the DTO's identification, description, user and password.
        /// The mapped result is produced only when the status is 200 and HasError is false.
        /// </summary>
        public async Task<SaaSResultDto> RegisterGroupTecnoSpeedAsync(SaaSGrupoEmpresaDto group)
        {
            SaaSResultDto result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new RegisterGroupTecnoSpeedRequest(
                await ObterTokenInternalAsync(),
                group.GrupoIdentificacao,
                group.GrupoDescricao,
                group.GrupoUsuario,
                group.GrupoSenha);
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.RegisterGroupTecnoSpeedAsync(request, cancellationToken.Token);

            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                result = response.TecnoSpeedResponseToSaaSResultDto();
            }
            else
            {
                // On failure the message falls back from Message to the raw JsonResponse text, and
                // is null if both are null. The ?? operator tests only for null, so an empty
                // Message is kept rather than replaced.
                result = new SaaSResultDto() { Sucesso = false, Mensagem = response.Message ?? response.JsonResponse?.ToString() };
            }
            return result;
        }

        /// <summary>
        /// Converts the group/company DTO into a SaaSCompany and registers it. Success and failure
        /// are decided the same way as for group registration.
        /// </summary>
        public async Task<SaaSResultDto> RegisterCompanyTecnoSpeedAsync(SaaSGrupoEmpresaDto empresa)
        {
            SaaSResultDto result = null;
            var cancellationToken = new CancellationTokenSource();
            await ObterTokenInternalAsync();
            // The conversion runs before the request is built, so a null empty argument fails here
            // and the exception reaches the caller.
            var company = empresa.SaaSGrupoEmpresaDtoToSaaSCompany();
            var request = new RegisterCompanyTecnoSpeedRequest(await ObterTokenInternalAsync(), company);
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.RegisterCompanyTecnoSpeedAsync(request, cancellationToken.Token);

            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                result = response.TecnoSpeedResponseToSaaSResultDto();
            }
            else
            {
                result = new SaaSResultDto() { Sucesso = false, Mensagem = response.Message ?? response.JsonResponse?.ToString() };
            }
            return result;
        }

        /// <summary>
        /// Activates a named fiscal module for the company identified by companyHandle. It uses the
        /// same 200-and-no-error rule and the same failure-message fallback as registration.
        /// </summary>
        public async Task<SaaSResultDto> ActivateCompanyTecnoSpeedAsync(string companyHandle, string module)
        {
            SaaSResultDto result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new ActivateCompanyTecnoSpeedRequest(await ObterTokenInternalAsync(), companyHandle, module);
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.ActivateCompanyFiscalModuleTecnoSpeedAsync(request, cancellationToken.Token);

            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                result = response.TecnoSpeedResponseToSaaSResultDto();
            }
            else
            {
                result = new SaaSResultDto() { Sucesso = false, Mensagem = response.Message ?? response.JsonResponse?.ToString() };
            }

            return result;
        }

        /// <summary>
        /// Uploads certificate bytes with their password for the company identified by
        /// companyHandle. The bytes are handed to the request as given.
        /// </summary>
        public async Task<SaaSResultDto> UpdateCertificateNFCeTecnoSpeedAsync(byte[] certificateByte, string companyHandle, string certificatePassword)
        {
            SaaSResultDto result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new UpdateCertificateNFCeTecnoSpeedRequest(await ObterTokenInternalAsync(), companyHandle, certificatePassword, certificateByte);
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.UpdateCertificateNFCeTecnoSpeedAsync(request, cancellationToken.Token);

            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                result = response.TecnoSpeedResponseToSaaSResultDto();
            }
            else
            {
                result = new SaaSResultDto() { Sucesso = false, Mensagem = response.Message ?? response.JsonResponse?.ToString() };
            }
            return result;
        }

        /// <summary>
        /// Returns the client's own response object when the status is 200 and there is no error,
        /// otherwise null, so error details are not passed on to the caller.
        /// </summary>
        public async Task<GetGroupWithCompaniesTecnoSpeedResponse> GetCompanyGroupTecnoSpeedAsync(string groupIdentification)
        {
            GetGroupWithCompaniesTecnoSpeedResponse result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new GetGroupWithCompaniesTecnoSpeedRequest(await ObterTokenInternalAsync(), groupIdentification);
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.GetGroupWithCompaniesTecnoSpeedAsync(request, cancellationToken.Token);

            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                result = response;
            }
            return result;
        }

        /// <summary>
        /// Same return rule as the group query: the raw response on 200 without error, otherwise
        /// null.
        /// </summary>
        public async Task<TecnoSpeedResponse> UpdateCompanyTecnoSpeedAsync(SaaSCompany company)
        {
            TecnoSpeedResponse result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new UpdateCompanyTecnoSpeedRequest(await ObterTokenInternalAsync(), company);
            var response = await _tecnoSpeedManagerClient.TecnoSpeedManager.UpdateCompanyTecnoSpeedAsync(request, cancellationToken.Token);

            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                result = response;
            }
            return result;
        }

        /// <summary>
        /// Esse método usa uma API diferente das outras.
        /// </summary>
        public async Task<SaaSResultDto> UpdateDataAndDoc(int cId, string cnpj, string grupo, string authBase64, string producao, string CSCtoken, string CSCtokenID, bool utilizaA3)
        {
            // A new HttpClient is built for this call, with a 30-second timeout and a JSON Accept
            // header. The Basic authorization header uses authBase64 as given, so the caller must
            // pass credentials that are already encoded.
            HttpClient httpClient = new HttpClient { Timeout = new TimeSpan(0, 0, 30) };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authBase64);

            string CSC = "";
            // The token pair is appended only when both values differ from "". For example,
            // CSCtoken "T" and CSCtokenID "1" give "&TokenNFCe=T&IdTokenNFCe=1".
            if (CSCtoken != "" && CSCtokenID != "")
            {
                CSC = String.Format("&TokenNFCe={0}&IdTokenNFCe={1}", CSCtoken, CSCtokenID);
            }

            string utilizaPluginA3 = "";

            // When utilizaA3 is false, nothing is appended.
            if (utilizaA3)
                utilizaPluginA3 = "&UtilizarPluginA3=1";

            // The base address is MANAGERSAAS_ADDRESS when that variable is set, else a built-in
            // default. The query is joined as cnpj, grupo, Ambiente, token pair, then the A3 flag,
            // with values inserted verbatim. For example, cnpj "1", grupo "g", producao "2" and no
            // extras give "/ManagerAPIWeb/nfce/modo?&cnpj=1&grupo=g&Ambiente=2" after the base.
            // Exceptions from GetAsync, such as a timeout, are not caught.
            HttpResponseMessage response = await httpClient.GetAsync((Environment.GetEnvironmentVariable("MANAGERSAAS_ADDRESS") ?? "https://managersaas.tecnospeed.com.br:8081") + "/ManagerAPIWeb/nfce/modo?&cnpj=" + cnpj + "&grupo=" + grupo + "&Ambiente=" + producao + CSC + utilizaPluginA3);
            // Only the HTTP status decides the outcome, and the response body is never read. On
            // failure the message is ReasonPhrase.
            if (response.IsSuccessStatusCode)
            {
                return new SaaSResultDto() { Sucesso = true };
            }
            else
            {
                return new SaaSResultDto() { Sucesso = false, Mensagem = response.ReasonPhrase };
            }
        }
        /// <summary>
        /// Esse método há dois pontos de entrada de acordo com  o ambiente de homologacao ou producao
        /// Por este motivo utilizamos uma url diferente da padrão para inserir os certificados
        /// </summary>
        public async Task<SaaSResultDto> UpdateSettingsAndDoc(string authBase64, string cnpj, string grupo, string parametros, bool producao)
        {
            // Uses the same per-call client setup as UpdateDataAndDoc: 30-second timeout, JSON
            // Accept header, and authBase64 as a ready-made Basic credential.
            HttpClient httpClient = new HttpClient { Timeout = new TimeSpan(0, 0, 30) };
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authBase64);

            var baseAdress = "";

            // When MANAGERSAAS_ADDRESS is set, it is used for both environments. producao only
            // chooses between the two built-in defaults.
            if (producao)
            {
                baseAdress = Environment.GetEnvironmentVariable("MANAGERSAAS_ADDRESS") ?? "https://managersaas.tecnospeed.com.br:8081";
            }
            else
            {
                baseAdress = Environment.GetEnvironmentVariable("MANAGERSAAS_ADDRESS") ?? "https://managersaashom.tecnospeed.com.br:7071";
            }

            httpClient.BaseAddress = new Uri(baseAdress);
            // parametros is appended after a "&" exactly as given, so the caller must pass
            // already-formatted key=value pairs, for example "a=1&b=2". The path starts with "/",
            // so it resolves from the root of BaseAddress.
            HttpResponseMessage response = await httpClient.GetAsync("/ManagerAPIWeb/nfce/modo?&cnpj=" + cnpj + "&grupo=" + grupo + "&" + parametros);
            // As in UpdateDataAndDoc, success rests on the status code alone and failures report
            // ReasonPhrase.
            if (response.IsSuccessStatusCode)
            {
                return new SaaSResultDto() { Sucesso = true };
            }
            else
            {
                return new SaaSResultDto() { Sucesso = false, Mensagem = response.ReasonPhrase };
            }
        }


        /// <summary>
        /// Saves the customer's fiscal product data, built from the DTO plus the token. On success
        /// Model is true and Message is the server's message.
        /// </summary>
        public async Task<ApiResponseResult<bool>> SaveFiscalCustomerAsync(ProdutoFiscallDto fiscal)
        {
            var cancellationToken = new CancellationTokenSource();
            ApiResponseResult<bool> result;
            try
            {
                var token = await ObterTokenInternalAsync();
                var request = fiscal.ProdutoFiscallDtoToSaveFiscalCustomerRequest(token);
                var response = await _managerClient.Manager.SaveFiscalCustomerAsync(request, cancellationToken.Token);

                result = new ApiResponseResult<bool>((int)response.StatusCode);

                if (!response.HasError())
                {
                    result.Success = true;
                    result.Model = true;
                    result.Message = response.Message;
                }
                else
                {
                    // Same precedence as elsewhere: ErrorMessage overrides Message, and with
                    // neither the result message is "".
                    var error = "";
                    if (!response.Message.IsNullOrEmpty())
                    {
                        error = response.Message;
                    }



                    if (!response.ErrorMessage.IsNullOrEmpty())
                    {
                        error = response.ErrorMessage;
                    }
                    result.Success = false;
                    result.Message = error;
                }
            }
            catch (Exception ex)
            {
                result = new ApiResponseResult<bool>(ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the fiscal data on 200 without error, otherwise null. Only
        /// UnauthorizedAccessException is caught, also giving null; every other exception reaches
        /// the caller.
        /// </summary>
        public async Task<ProdutoFiscallDto> GetFiscalCustomerAsync()
        {
            ProdutoFiscallDto result = null;

            var cancellationToken = new CancellationTokenSource();
            try
            {
                var request = new GetFiscalCustomerRequest(await ObterTokenInternalAsync());
                var response = await _managerClient.Manager.GetFiscalCustomerAsync(request, cancellationToken.Token);
                if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
                {
                    result = response.GetFiscalCustomerResponseToProdutoFiscallDto();
                }
            }
            catch (UnauthorizedAccessException)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Looks up a signature string by CNPJ. It uses the same null-on-failure and
        /// UnauthorizedAccessException-only catch as GetFiscalCustomerAsync.
        /// </summary>
        public async Task<string> GetSignatureAcByCnpjAsync(string cnpj)
        {
            string result = null;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var token = await ObterTokenInternalAsync();
                var request = new GetSignatureAcByCnpjRequest(token, cnpj);
                var response = await _managerClient.Manager.GetSignatureAcByCnpjAsync(request, cancellationToken.Token);
                if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
                {
                    result = response.SignatureAc;
                }
            }
            catch (UnauthorizedAccessException)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Extends a subscription for the customer's e-mail, sent encoded with Helper.Base64Encode,
        /// and returns the generated subscription id hash. There is no catch: failures are thrown
        /// for the caller to handle.
        /// </summary>
        public async Task<string> ExtendSubscriptionAsync(ClienteDto cliente)
        {
            var cancellationToken = new CancellationTokenSource();
            string hash = string.Empty;

            string emailHash = Helper.Base64Encode(cliente.Email);
            var request = new ExtendSubscriptionRequest(await ObterTokenInternalAsync(), emailHash);
            var response = await _managerClient.Manager.ExtendSubscriptionAsync(request, cancellationToken.Token);
            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                // Status 200 with no error can still carry Success false. In that case the
                // server's Message is thrown as a plain Exception.
                if (response.Success)
                {
                    hash = response.GeneratedSubscriptionIdHash;
                }
                else
                {
                    throw new Exception(response.Message);
                }
            }
            else
            {
                // Any other status, or an error, throws a fixed user-facing message asking the
                // user to check their Internet connection and try again.
                throw new Exception("Não foi possível gerar a licença. Verifique sua conexão de Internet e tente novamente.");
            }
            return hash;
        }

        /// <summary>
        /// Three outcomes: 200 without error returns the mapped info with the server's Success
        /// flag; 204 returns Success true with a null Model; any other status returns null itself.
        /// UnauthorizedAccessException also yields null, while other exceptions propagate.
        /// </summary>
        public async Task<SingleResponse<ClienteInfoServerDto>> GetCustomerInfoServerAsync()
        {
            SingleResponse<ClienteInfoServerDto> result = null;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                var request = new GetCustomerInfoServerRequest(await ObterTokenInternalAsync());
                var response = await _managerClient.Manager.GetCustomerInfoServerAsync(request, cancellationToken.Token);
                if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
                {
                    result = new SingleResponse<ClienteInfoServerDto>()
                    {
                        Model = response.CustomerInfoServerResponseToClienteInfoServerDto()
                    };
                    result.Success = response.Success;
                }
                else if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    result = new SingleResponse<ClienteInfoServerDto>()
                    {
                        Model = null
                    };
                    result.Success = true;
                }
            }
            catch (UnauthorizedAccessException)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Looks up server info by activation id, with no token.
        /// </summary>
        public async Task<SingleResponse<ClienteInfoServerDto>> GetCustomerInfoServerByActivationIdAsync(string activationId)
        {
            SingleResponse<ClienteInfoServerDto> result = null;
            var cancellationToken = new CancellationTokenSource();
            var request = new GetCustomerInfoServerByActivationIdRequest(activationId);
            var response = await _managerClient.Manager.GetCustomerInfoServerByActivationIdAsync(request, cancellationToken.Token);
            if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
            {
                result = new SingleResponse<ClienteInfoServerDto>()
                {
                    Model = response.CustomerInfoServerResponseToClienteInfoServerDto()
                };
                result.Success = response.Success;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                result = new SingleResponse<ClienteInfoServerDto>();
                result.Success = true;
            }
            else
            {
                // Every other status yields Success false with the server's ErrorMessage. There is
                // no try block, so exceptions from the client propagate.
                result = new SingleResponse<ClienteInfoServerDto>();
                result.ErrorMessage = response.ErrorMessage;
                result.Success = false;
            }
            return result;
        }

        /// <summary>
        /// Saves server info for the token's customer. Unlike GetCustomerInfoServerAsync there is
        /// no 204 branch, so any status other than 200 without error returns null.
        /// </summary>
        public async Task<SingleResponse<ClienteInfoServerDto>> SaveCustomerInfoServerAsync(ClienteInfoServerDto dto)
        {
            SingleResponse<ClienteInfoServerDto> result = null;
            var cancellationToken = new CancellationTokenSource();
            try
            {
                // The converter receives the token first and the DTO second, building the whole
                // request.
                var request = ManagerApiConverter.ClienteInfoServerDtoToSaveCustomerInfoServerRequest(await ObterTokenInternalAsync(), dto);
                var response = await _managerClient.Manager.SaveCustomerInfoServerAsync(request, cancellationToken.Token);
                if (response.StatusCode == HttpStatusCode.OK && !response.HasError())
                {
                    result = new SingleResponse<ClienteInfoServerDto>()
                    {
                        Model = response.CustomerInfoServerResponseToClienteInfoServerDto()
                    };
                    result.Success = response.Success;
                }
            }
            catch (UnauthorizedAccessException)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Sends an e-mail. The request constructor takes recipient, subject and content before
        /// type, a different order from this method's parameters. Returns the server's Success flag
        /// when there is no error, otherwise false, and lets exceptions propagate.
        /// </summary>
        public async Task<bool> SendEmailAsync(string type, string to, string subject, string content)
        {
            var result = false;
            var cancellationToken = new CancellationTokenSource();
            var request = new SendEmailRequest(await ObterTokenInternalAsync(), to, subject, content, type);
            var response = await _managerClient.Manager.SendEmailAsync(request, cancellationToken.Token);
            if (!response.HasError())
            {
                result = response.Success;
            }
            return result;
        }


        /// <summary>
        /// The only method here that forwards a caller-supplied cancellation token to the client.
        /// subscription.Id goes into the request as is, not encoded.
        /// </summary>
        public async Task<SingleResponse<UpSellOfferDto>> GetUpSellOfferAsync(AssinaturaCompletaDto subscription,
            CancellationToken cancellationToken)
        {
            try
            {
                var request = new GetUpSellOfferBySubscriptionIdRequest(
                    await ObterTokenInternalAsync(),
                    subscription.Id);

                var response =
                    await _managerClient.Manager.GetUpSellOfferBySubscriptionIdAsync(request, cancellationToken);

                switch (response.StatusCode)
                {
                    // The when guard sends a 200 response that carries an error to the default
                    // branch rather than treating it as an offer.
                    case HttpStatusCode.OK when !response.HasError():
                        return new SingleResponse<UpSellOfferDto>(response.GetUpSellOfferDto());

                    case HttpStatusCode.NoContent:
                        // A 204 response means no offer to show and yields a SingleResponse built
                        // with no model.
                        return new SingleResponse<UpSellOfferDto>();

                    default:
                        // A fixed Portuguese message saying the up-sell offer query failed is used
                        // unless the server supplied its own ErrorMessage.
                        var message = "Ocorreu um erro ao consultar as ofertas de UpSell";
                        if (!string.IsNullOrEmpty(response.ErrorMessage))
                            message = response.ErrorMessage;

                        return new SingleResponse<UpSellOfferDto>(false, message);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised on cancellation, comes back as an
                // exception-based response instead of being thrown.
                return new SingleResponse<UpSellOfferDto>(ex);
            }
        }

        /// <summary>
        /// Records whether the customer accepted or declined an up-sell offer for a subscription.
        /// The result is the server's Success flag on 200 without error or on 204, and false for
        /// any other status or any exception.
        /// </summary>
        public async Task<bool> SaveAnswerUpSellOfferAsync(int subscriptionId, int upSellOfferId, bool accept)
        {
            var result = false;
            try
            {
                var request = new SaveAnswerUpSellOfferRequest(
                    await ObterTokenInternalAsync(),
                    upSellOfferId,
                    subscriptionId,
                    accept
                );

                // CancellationToken.None is passed, so this request cannot be cancelled from here.
                var response = await _managerClient.Manager.SaveAnswerUpSellOfferAsync(request,
                    CancellationToken.None);

                switch (response.StatusCode)
                {
                    // Both cases share one body: a 204 also reads response.Success rather than
                    // assuming true.
                    case HttpStatusCode.OK when !response.HasError():
                    case HttpStatusCode.NoContent:
                        result = response.Success;
                        break;

                    default:
                        break;
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }
    }
}
