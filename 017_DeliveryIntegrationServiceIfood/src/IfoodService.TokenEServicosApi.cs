/*
 * Wraps iFood HTTP endpoints and keeps the iFood access token current. TokenIfood reads the stored
 * iFood settings and returns the saved access token while it is still valid. When the token has
 * expired, or a refresh is forced, it first gets a Consumer token through a callback. It then asks
 * _ifoodConsumerService to refresh the iFood token and saves the new pair through
 * _appSettingsService, reporting each outcome to _controleRenovacao. The merchant, order and
 * review services each build one HttpRequestMessage per call with a bearer token and hand it to
 * SendAsync from BaseIfoodService.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Consumer;
using DeliveryIntegration.Service.Consumer.Models;
using DeliveryIntegration.Service.Consumer.Models.Response;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryIntegration.Service.Ifood.Models.Response;
using System;
using System.Net;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class IfoodService : IFoodServiceBase, IIfoodService
    {
        /// <summary>
        /// Returns the iFood access token and refreshes it first when TokenExpiresIn has passed or
        /// forcarRefresh is true. If TokenExpiresIn is null and forcarRefresh is false, the stored
        /// token is returned unchanged, however old it is.
        /// </summary>
        public async Task<string> TokenIfood(bool forcarRefresh = false)
        {
            try
            {
                // Settings are read again on every call, so a token saved by an earlier refresh is
                // picked up without any cached state in this method.
                AppSettingsModel appSettings = _appSettingsService.Ler((short)OrderOriginProvider.Ifood);
                var ifoodConfig = appSettings.IfoodConfig;
                string token;

                // Both tokens are required even when no refresh happens, because a later refresh
                // needs RefreshToken.
                if (string.IsNullOrEmpty(ifoodConfig.AccessToken) || string.IsNullOrEmpty(ifoodConfig.RefreshToken))
                {
                    throw new Exception("Configuração do Ifood inválido.");
                }

                // Called before the expiry check, so it runs on every call, including calls that
                // return the stored token.
                _controleRenovacao.GarantirConectado(appSettings.Desconexao);

                if ((ifoodConfig.TokenExpiresIn != null && ifoodConfig.TokenExpiresIn < DateTime.Now) || forcarRefresh)
                {
                    // Only reached when a refresh is about to be attempted; a still-valid token
                    // never goes through this call.
                    _controleRenovacao.GarantirForaDaEspera();
                    _logger?.WriteInfo("Atualizando o token do Ifood.", null, "TokenIfood");

                    // An expired refresh token fails before any network call. A null
                    // RefreshTokenExpiresIn counts as not expired.
                    if (ifoodConfig.RefreshTokenExpiresIn != null && ifoodConfig.RefreshTokenExpiresIn < DateTime.Now)
                    {
                        throw new Exception("Refresh token excedeu o tempo de expiração. Será necessário efetuar uma nova autorização.");
                    }

                    try
                    {
                        // The throw expression fires when the callback is missing. Neither that
                        // message nor the one below contains a status code, so the general catch
                        // further down logs and rethrows them unchanged.
                        token = _consumerSettingsModel?.GetAccessTokenCallback != null ? await _consumerSettingsModel.GetAccessTokenCallback() : throw new Exception("Callback de obtenção do token do Consumer não configurado.");
                        if (string.IsNullOrEmpty(token))
                        {
                            throw new Exception("Não foi possível obter o token do Consumer.");
                        }
                    }
                    catch (Exception ex) when (ex.Message.Contains("Status Code: 401") || ex.Message.Contains("Status Code: 403"))
                    {
                        string newMessage = "O acesso à API do Consumer não foi autorizado.";
                        _logger?.WriteError(newMessage, null, "TokenIfood");
                        _logger?.WriteException(ex, null, "TokenIfood");

                        // The error and the exception were already written just above.
                        throw new IntegrationApiException(statusCode: null, errorCode: null, message: ex.Message, erroPermanente: true, origem: "Consumer", aceitaIntegracao: false);
                    }
                    catch (Exception exGetToken)
                    {
                        _logger?.WriteException(exGetToken, null, "TokenIfood");
                        throw;
                    }

                    IfoodTokenResponse tokenResp;
                    try
                    {
                        // Uses the Consumer token just obtained, the client id from
                        // _consumerSettingsModel and the stored refresh token.
                        tokenResp = await _ifoodConsumerService.TokenRefresh(
                            token,
                            _consumerSettingsModel.ClientIdIfood,
                            ifoodConfig.RefreshToken);
                    }
                    catch (ConsumerApiException tokenRecusado) when (tokenRecusado.RecusaDoProvider && tokenRecusado.Titulo == TituloRecusaRefreshGateway)
                    {
                        // Before reporting the refusal, a token from
                        // LerTokenRenovadoPorOutroFluxo, if any, is returned instead of failing.
                        var secundario = LerTokenRenovadoPorOutroFluxo(ifoodConfig);
                        if (secundario != null)
                            return secundario;

                        // RegistrarRecusa receives the merchant ids, a message with the HTTP
                        // status and description, and the original exception, and returns the
                        // exception that is thrown here.
                        throw _controleRenovacao.RegistrarRecusa(ifoodConfig.MerchantsIds, $"O iFood recusou o token (HTTP {tokenRecusado.StatusCode}): {tokenRecusado.DescricaoErro}.", tokenRecusado);
                    }
                    catch (Exception refreshEx)
                    {
                        throw _controleRenovacao.RegistrarFalhaTransitoria((refreshEx as ConsumerApiException)?.StatusCode, refreshEx);
                    }

                    // These checks run outside the inner try blocks, so their exceptions go
                    // straight to the outer catch clauses. Empty responses are passed on as
                    // transitory failures with no status code.
                    if (tokenResp == null)
                        throw _controleRenovacao.RegistrarFalhaTransitoria(null, new Exception("Falha ao renovar o token do iFood: a API do Consumer devolveu resposta vazia."));
                    if (string.IsNullOrEmpty(tokenResp.accessToken) || string.IsNullOrEmpty(tokenResp.refreshToken))
                        throw _controleRenovacao.RegistrarFalhaTransitoria(null, new Exception("Falha ao renovar o token do iFood: a resposta não trouxe accessToken/refreshToken."));

                    // The new values are written through appSettingsNew. ifoodConfig is then taken
                    // back from it, so the value returned at the end is the token just saved.
                    var appSettingsNew = appSettings;
                    appSettingsNew.IfoodConfig.AccessToken = tokenResp.accessToken;
                    appSettingsNew.IfoodConfig.RefreshToken = tokenResp.refreshToken;
                    // Worked example: an expiresIn of 21600 seconds makes TokenExpiresIn six hours
                    // from now. The refresh token lifetime is fixed at 168 hours, seven days,
                    // regardless of the response.
                    appSettingsNew.IfoodConfig.TokenExpiresIn = DateTime.Now.AddSeconds(tokenResp.expiresIn);
                    appSettingsNew.IfoodConfig.RefreshTokenExpiresIn = DateTime.Now.AddHours(168);
                    // Saving happens before RegistrarSucesso. If saving throws, success is not
                    // registered and the exception reaches the outer catch.
                    _appSettingsService.SalvarConfig((short)OrderOriginProvider.Ifood, appSettingsNew);
                    ifoodConfig = appSettingsNew.IfoodConfig;

                    _controleRenovacao.RegistrarSucesso();
                    _logger?.WriteInfo("Token do Ifood atualizado com sucesso.", null, "TokenIfood");
                }

                return ifoodConfig.AccessToken;
            }
            catch (IntegrationApiException apiEx) when (apiEx.Origem == NomeProvider)
            {
                throw;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex, null, "TokenIfood");
                throw;
            }
        }
    }

    /// <summary>
    /// Merchant API calls. Each method sends one request and returns the SendResult from SendAsync
    /// without inspecting it.
    /// </summary>
    public class MerchantIfoodService : BaseIfoodService, IMerchantIfoodService
    {
        public MerchantIfoodService(ILogger logger) : base(logger) { }

        #region Merchants

        /// <summary>
        /// Obter informações básicas dos merchants autorizados pelo usuário. 
        /// </summary>
        public async Task<SendResult> ListMerchants(string token)
        {
            // The path is relative, so it only becomes a full address against the base address of
            // the client that SendAsync uses. The using block disposes the request after the
            // awaited send completes.
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"merchant/v1.0/merchants"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Obter informações detalhadas de um merchant. 
        /// </summary>
        public async Task<SendResult> GetMerchant(string token, string merchantId)
        {
            // merchantId is inserted into the path exactly as given.
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"merchant/v1.0/merchants/{merchantId}"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        #endregion Merchants

        #region Status

        /// <summary>
        /// Obter o status de operação atual da loja. 
        /// </summary>
        public async Task<SendResult> GetMerchantStatus(string token, string merchantId)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"merchant/v1.0/merchants/{merchantId}/status"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Obter o status de operação da loja (DELIVERY|TAKEOUT).
        /// </summary>
        public async Task<SendResult> GetMerchantStatusByOperation(string token, string merchantId, string operation)
        {
            // operation becomes the last path segment as given; the summary lists DELIVERY and
            // TAKEOUT as its values.
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"merchant/v1.0/merchants/{merchantId}/status/{operation}"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        #endregion Status

        #region Interruptions

        /// <summary>
        /// Get the merchant's next interruption. 
        /// </summary>
        public async Task<SendResult> ListMerchantsInterruptions(string token, string merchantId)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"merchant/v1.0/merchants/{merchantId}/interruptions"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Create a merchant’s interruption.
        /// </summary>
        public async Task<SendResult> CreateAnInterruption(string token, string merchantId, string description, DateTime start, DateTime end)
        {
            // The request body is built from MerchantInterruptionResponse with only description,
            // start and end set.
            var body = new MerchantInterruptionResponse { description = description, start = start, end = end };

            var json = body.SerializeToString(true);

            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"merchant/v1.0/merchants/{merchantId}/interruptions"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                request.Content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Delete a merchant’s interruption.
        /// </summary>
        public async Task<SendResult> DeleteAnInterruptionAsync(string token, string merchantId, string interruptionId)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Delete, $"merchant/v1.0/merchants/{merchantId}/interruptions/{interruptionId}"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        #endregion Interruptions

        #region Opening hours

        /// <summary>
        /// Query the merchant's opening hours.
        /// </summary>
        public async Task<SendResult> GetOpeningHours(string token, string merchantId)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"merchant/v1.0/merchants/{merchantId}/opening-hours"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Create merchant's opening hours.
        /// </summary>
        public async Task<SendResult> CreateAnOpeningHours(string token, string merchantId, PutOpeningHours putOpeningHours)
        {
            // Serialized before the request is created and sent as PUT to the opening-hours path.
            var json = putOpeningHours.SerializeToString(true);

            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Put, $"merchant/v1.0/merchants/{merchantId}/opening-hours"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                request.Content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json");

                return await SendAsync(request);
            }
        }

        #endregion Opening hours
    }

    /// <summary>
    /// Order polling and order action calls. Action endpoints are POSTs without a body, except the
    /// cancellation request, which sends a JSON body.
    /// </summary>
    public class OrderIfoodService : BaseIfoodService, IOrderIfoodService
    {
        public OrderIfoodService(ILogger logger) : base(logger) { }


        #region Polling

        /// <summary>
        /// merchants is sent as the x-polling-merchants header value as given. When it is null or
        /// empty the header is left out entirely.
        /// </summary>
        public async Task<SendResult> GetNewEvents(string token, string merchants)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"order/v1.0/events:polling"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                if (!string.IsNullOrEmpty(merchants))
                {
                    request.Headers.Add("x-polling-merchants", merchants);
                }

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// The whole list is serialized as the JSON request body.
        /// </summary>
        public async Task<SendResult> AcknowledgeEvents(string token, System.Collections.Generic.List<NewEventsResponse> ids)
        {
            var json = ids.SerializeToString(true);
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/events/acknowledgment"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                request.Content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json");
                return await SendAsync(request);
            }
        }

        #endregion Polling

        #region Order

        public async Task<SendResult> GetOrderDetails(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"order/v1.0/orders/{id}"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        public async Task<SendResult> ConfirmAnOrder(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/orders/{id}/confirm"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        public async Task<SendResult> ReadyToPickup(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/orders/{id}/readyToPickup"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        public async Task<SendResult> DispatchAnOrder(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/orders/{id}/dispatch"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        public async Task<SendResult> RequestToCancel(string token, string id, string reason, Enumerators.CancellationCodeEnum cancellationCode)
        {
            // The enum value is cast to int and then sent as a string, so a code with value 3 is
            // sent as "3" rather than as a number.
            var codigo = (int)cancellationCode;
            var json = new
            {
                reason = reason,
                cancellationCode = codigo.ToString()
            }
            .SerializeToString(true);
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/orders/{id}/requestCancellation"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                // This StringContent is created without a media type, so ContentType is set
                // explicitly afterwards. The header becomes plain application/json, without the
                // charset parameter that the other constructor form adds.
                var content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8);
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                request.Content = content;
                return await SendAsync(request);
            }
        }


        public async Task<SendResult> AcceptCancellation(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/orders/{id}/acceptCancellation"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        public async Task<SendResult> DenyCancellation(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/orders/{id}/denyCancellation"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Despite the name, this sends a GET to the order's cancellationReasons path and returns
        /// the result as is.
        /// </summary>
        public async Task<SendResult> CancellationReasons(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"order/v1.0/orders/{id}/cancellationReasons"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        public async Task<SendResult> StartPreparation(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"order/v1.0/orders/{id}/startPreparation"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }

        public async Task<SendResult> TrackTheOrder(string token, string id)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"order/v1.0/orders/{id}/tracking"))
            {
                request.Headers.Add("Authorization", $"Bearer {token}");
                return await SendAsync(request);
            }
        }
        #endregion Order


    }

    /// <summary>
    /// Review API calls against the v2.0 review paths.
    /// </summary>
    public class ReviewIfoodService : BaseIfoodService, IReviewIfoodService
    {
        public ReviewIfoodService(ILogger logger) : base(logger) { }

        #region Reviews

        /// <summary>
        /// Query review list endpoint.
        /// </summary>
        public async Task<SendResult> GetReviews(string token, string merchantId, int paginaAtual, int itensPorPagina, DateTime dataInicial, DateTime dataFinal)
        {
            // The formats fix the time of day: the start date always becomes 00:00:00 and the end
            // date 23:59:59, each with a literal Z. Any time part of the given DateTime values is
            // ignored, and so is their Kind.
            var dataInicialStr = dataInicial.ToString("yyyy-MM-ddT00:00:00Z");
            var dataFinalStr = dataFinal.ToString("yyyy-MM-ddT23:59:59Z");
            // Results are always requested newest first by order date, with addCount=true. Page
            // and page size are passed through unchanged.
            var url = $"review/v2.0/merchants/{merchantId}/reviews?page={paginaAtual}&pageSize={itensPorPagina}&dateFrom={dataInicialStr}&dateTo={dataFinalStr}&addCount=true&sort=DESC&sortBy=ORDER_DATE";
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Get the review details.
        /// </summary>
        public async Task<SendResult> GetReview(string token, string merchantId, string reviewId)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"review/v2.0/merchants/{merchantId}/reviews/{reviewId}"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Query merchant reviews summary. 
        /// </summary>
        public async Task<SendResult> GetSummary(string token, string merchantId)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, $"review/v2.0/merchants/{merchantId}/summary"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");

                return await SendAsync(request);
            }
        }

        /// <summary>
        /// Post a review answer.
        /// </summary>
        public async Task<SendResult> PostAnswer(string token, string merchantId, string reviewId, Models.Reviews.AnswerRequest resposta)
        {
            using (var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"review/v2.0/merchants/{merchantId}/reviews/{reviewId}/answers"))
            {

                request.Headers.Add("Authorization", $"Bearer {token}");
                // When resposta is null, the POST is sent with no body at all.
                if (resposta != null)
                {
                    var json = resposta.SerializeToString(true);
                    request.Content = new System.Net.Http.StringContent(json, System.Text.Encoding.UTF8, "application/json");
                }
                return await SendAsync(request);
            }
        }

        #endregion Reviews
    }
}
