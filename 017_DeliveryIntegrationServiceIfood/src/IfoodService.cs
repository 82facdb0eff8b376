/*
 * Connects the application to iFood through a device-code style authorization and reads new order
 * events. SolicitarUrlCodigoVinculo asks iFood for a user code, saves the userCode and
 * authorizationCodeVerifier in the stored iFood settings, and returns the verification URL.
 * AutorizarTokenAcesso depends on that saved verifier: it gets a Consumer token through a
 * configured callback, exchanges the authorization code for access and refresh tokens, and
 * persists them. The constructor writes static API base URLs on BaseIfoodService and
 * BaseConsumerService, so all instances share the values set by the most recent construction.
 * ObterEventosInternalAsync polls events and retries once after an authorization failure.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Infra.CrossCutting.Extensions;
using DeliveryIntegration.Infra.CrossCutting.Utils;
using DeliveryIntegration.Service.Consumer;
using DeliveryIntegration.Service.Consumer.Interfaces;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Models.Request;
using DeliveryIntegration.Service.Ifood.Models.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public partial class IfoodService : IFoodServiceBase,IIfoodService
    {

        private string token;

        /// <summary>
        /// Static, so one value is shared by every IfoodService instance in the process.
        /// </summary>
        private static bool _lojaSemMerchantRegistrada;

        private readonly ConsumerSettingsModel _consumerSettingsModel;
        private readonly IAppSettingsService _appSettingsService;
        private readonly IMerchantIfoodService _merchantIfoodService;
        private readonly IAuthIfoodService _authIfoodService;
        private readonly IOrderIfoodService _orderIfoodService;
        private readonly ICatalogIfoodService _catalogIfoodService;
        private readonly IIfoodConsumerService _ifoodConsumerService;
        private readonly IShippingIfoodService _shippingIfoodService;
        private readonly IOrderDataService _orderDataService;

        private readonly IReviewIfoodService _reviewIfoodService;
        private readonly IConsumerDataService _consumerDataService;

        private readonly IOrderIntegrationRepositorio _orderIntegrationRepositorio;
        private readonly IOrderIntegrationEventsRepositorio _orderIntegrationEventsRepositorio;
        private readonly IOrderShippingRepositorio _orderShippingRepositorio;
        private readonly IOrderIntegrationLocalLinkRepositorio _orderIntegrationLocalLinkRepositorio;
        private readonly IOrderIntegrationCancellationRepositorio _orderIntegrationCancellationRepositorio;

        private readonly IHandshakeIfoodService _handshakeIfoodService;
        private readonly IFinancialIfoodService _financialIfoodService;

        private readonly IDeliveryHubConfigRepositorio _deliveryHubConfigRepositorio;

        private readonly IDeliveryRepositorio _deliveryRepositorio;

        private readonly IEnderecoRepositorio _enderecoRepositorio;

        /// <summary>
        /// Passed to ControleRenovacaoToken together with the numeric provider code, which
        /// identifies iFood in the stored settings.
        /// </summary>
        private const string NomeProvider = "iFood";
        private const string TituloRecusaRefreshGateway = "Refresh sem sucesso";

        private readonly ControleRenovacaoToken _controleRenovacao;

        public IfoodService(ILogger logger,
            IDHRepositoryFactory repFactory,
            ConsumerSettingsModel consumerSettingsModel,
            IAppSettingsService appSettingsService,
            IMerchantIfoodService merchantIfoodService,
            IAuthIfoodService authIfoodService,
            IOrderIfoodService orderIfoodService,
            ICatalogIfoodService catalogIfoodService,
            IIfoodConsumerService ifoodConsumerService,
            IShippingIfoodService shippingIfoodService,
            IOrderDataService orderDataService,
            IReviewIfoodService reviewIfoodService,
            IConsumerDataService consumerDataService,
            IHandshakeIfoodService handshakeIfoodService,
            IFinancialIfoodService financialIfoodService
            ) : base(logger)
        {
            this._consumerSettingsModel = consumerSettingsModel;
            // These are static properties, so a null settings model sets both base URLs to null
            // for every consumer of those classes, not just this instance.
            BaseIfoodService.ApiUrl = consumerSettingsModel?.IfoodApiUrl;
            BaseConsumerService.ApiUrl = consumerSettingsModel?.IfoodGatewayUrl;
            this._appSettingsService = appSettingsService;
            this._merchantIfoodService = merchantIfoodService;
            this._authIfoodService = authIfoodService;
            this._orderIfoodService = orderIfoodService;
            this._catalogIfoodService = catalogIfoodService;
            this._ifoodConsumerService = ifoodConsumerService;
            this._shippingIfoodService = shippingIfoodService;
            this._orderDataService = orderDataService;
            this._reviewIfoodService = reviewIfoodService;
            this._consumerDataService = consumerDataService;
            this._handshakeIfoodService = handshakeIfoodService;
            this._financialIfoodService = financialIfoodService;

            // Each repository is created once from the factory and kept for the lifetime of this
            // service instance.
            this._orderIntegrationRepositorio = repFactory.CreateOrderIntegrationRepositorio();
            this._orderIntegrationEventsRepositorio = repFactory.CreateOrderIntegrationEventsRepositorio();
            this._orderShippingRepositorio = repFactory.CreateOrderShippingRepositorio();
            this._orderIntegrationLocalLinkRepositorio = repFactory.CreateOrderIntegrationLocalLinkRepositorio();
            this._orderIntegrationCancellationRepositorio = repFactory.CreateOrderIntegrationCancellationRepositorio();
            this._deliveryHubConfigRepositorio = repFactory.CreateDeliveryHubConfigRepositorio();
            this._deliveryRepositorio = repFactory.CreateDeliveryRepositorio();
            this._enderecoRepositorio = repFactory.CreateEnderecoRepositorio();

            // The renewal control is told about a successful authorization through
            // RegistrarSucesso at the end of AutorizarTokenAcesso.
            this._controleRenovacao = new ControleRenovacaoToken(
                (short)OrderOriginProvider.Ifood,
                NomeProvider,
                appSettingsService,
                logger);
        }



        #region public methods
        public async Task<string> SolicitarUrlCodigoVinculo()
        {
            try
            {
                // Fails before any remote call when no client id is configured, since the
                // user-code request cannot be made without it.
                if (string.IsNullOrEmpty(this._consumerSettingsModel.ClientIdIfood))
                {
                    throw new Exception("Configuração do Ifood inválido.");
                }

                this._logger?.WriteInfo($"Iniciando a solicitação do código de vínculo no Ifood.");

                var resultado = await this._authIfoodService.UserCode(this._consumerSettingsModel.ClientIdIfood);
                // This local token holds the deserialized user-code response and hides the token
                // field inside this method.
                var token = resultado.ContentToObject<UserCodeResponse>();

                // An error object in the response body is turned into an exception carrying
                // iFood's own message.
                if(token.error != null)
                {
                    throw new Exception(token.error.message);
                }

                var verificationUrlComplete = token.verificationUrlComplete;

                // Read-modify-write of the stored settings: only UserCode and
                // AuthorizationCodeVerifier change, and the rest of the config is saved back as it
                // was read.
                var appSettings = this._appSettingsService.Ler((short)OrderOriginProvider.Ifood);

                appSettings.IfoodConfig.UserCode = token.userCode;
                appSettings.IfoodConfig.AuthorizationCodeVerifier = token.authorizationCodeVerifier;

                this._appSettingsService.SalvarConfig((short)OrderOriginProvider.Ifood, appSettings);

                this._logger?.WriteInfo($"Código de vínculo '{token.userCode}' no Ifood criado com sucesso.");

                // The caller directs the user to this URL to approve the link, and the resulting
                // authorization code is then passed to AutorizarTokenAcesso.
                return verificationUrlComplete;
            }
            catch (Exception ex)
            {
                this._logger?.WriteException(ex);
                throw;
            }
        }

        public async Task<bool> AutorizarTokenAcesso(string authorizationCode)
        {
            try
            {
                if (string.IsNullOrEmpty(authorizationCode))
                {
                    throw new Exception("AuthorizationCode inválido.");
                }

                // The settings object is modified further down and saved whole, so the new tokens
                // are stored alongside the existing config.
                var settings = this._appSettingsService.Ler((short)OrderOriginProvider.Ifood);
                var ifoodConfig = settings.IfoodConfig;

                // The verifier saved by SolicitarUrlCodigoVinculo is required here, so calling
                // this method before requesting a link code fails with this exception.
                if (ifoodConfig == null || string.IsNullOrEmpty(this._consumerSettingsModel.ClientIdIfood) || string.IsNullOrEmpty(ifoodConfig.AuthorizationCodeVerifier))
                {
                    throw new Exception("Configuração do Ifood inválido.");
                }

                this._logger?.WriteInfo($"Iniciando a autorização do token no Ifood.");

                var token = "";
                try
                {
                    var obterTokenConsumer = this._consumerSettingsModel?.GetAccessTokenCallback;

                    if (obterTokenConsumer == null)
                    {
                        throw new Exception("Callback de obtenção do token do Consumer não configurado.");
                    }

                    // The callback is awaited with no timeout of its own, so its failures surface
                    // only through the catch blocks below.
                    token = await obterTokenConsumer();

                    if (string.IsNullOrEmpty(token))
                    {
                        throw new Exception("Não foi possível obter o token do Consumer.");
                    }
                }
                catch (Exception ex) when (ex.Message.Contains("Status Code: 401") || ex.Message.Contains("Status Code: 403"))
                {
                    // A 401 or 403 found in the message text is rethrown as an
                    // IntegrationApiException with origin "Consumer". ObterEventosInternalAsync
                    // uses that origin to skip its iFood token-refresh retry.
                    var mensagem = "O acesso à API do Consumer não foi autorizado.";
                    this._logger?.WriteError(mensagem);
                    this._logger?.WriteException(ex);

                    throw new IntegrationApiException(null, null, ex.Message, true, "Consumer", false);
                }
                catch (Exception ex)
                {
                    // Every other failure lands here and is rethrown unchanged, including the two
                    // exceptions thrown inside the try for a missing callback or an empty token.
                    var mensagem = "Erro ao obter o token do Consumer.";
                    this._logger?.WriteError(mensagem);
                    this._logger?.WriteException(ex);

                    throw;
                }

                var response = await this._ifoodConsumerService.TokenAuthorization(
                    token, this._consumerSettingsModel.ClientIdIfood, authorizationCode, ifoodConfig.AuthorizationCodeVerifier);

                // A null response is the only failure checked here. Errors raised by
                // TokenAuthorization itself go to the outer catch.
                if (response == null)
                    throw new Exception("Erro ao autorizar Token Ifood");

                settings.IfoodConfig.AccessToken = response.accessToken;
                settings.IfoodConfig.RefreshToken = response.refreshToken;
                // Expiry is computed from local time. For example, expiresIn of 21600 seconds
                // gives an expiry six hours from now.
                settings.IfoodConfig.TokenExpiresIn = DateTime.Now.AddSeconds(response.expiresIn);
                // The refresh token lifetime is fixed at 168 hours (seven days) rather than taken
                // from the response.
                settings.IfoodConfig.RefreshTokenExpiresIn = DateTime.Now.AddHours(168);

                // The tokens are saved before the disconnection state is cleared, so a fresh read
                // of the settings already sees the new tokens.
                this._appSettingsService.SalvarConfig((short)OrderOriginProvider.Ifood, settings);

                // Clears any recorded disconnection for iFood, with a reason text that says a new
                // authorization was made.
                this._appSettingsService.LimparDesconexao((short)OrderOriginProvider.Ifood, "nova autorização do iFood");

                this._controleRenovacao.RegistrarSucesso();

                this._logger?.WriteInfo($"Autorização do token no Ifood realizada com sucesso.");

                return true;
            }
            catch (Exception ex)
            {
                // Logs and rethrows with throw;, so callers still see the original exception and
                // its stack trace.
                this._logger?.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region private methods
        private async Task<ListResponse<NewEventsResponse>> ObterEventosInternalAsync()
        {
            var settings = this._appSettingsService.Ler((short)OrderOriginProvider.Ifood);

            ListResponse<NewEventsResponse> events;
            try
            {
                // The first attempt uses the token as TokenIfood returns it without arguments.
                var result = await this._orderIfoodService.GetNewEvents(await this.TokenIfood(), this.MerchantId());
                var response = result.ContentToObject<List<NewEventsResponse>>();

                events = new ListResponse<NewEventsResponse>(response);
            }
            catch (Exception ex) when ((!(ex is IntegrationApiException api) || api.Origem != "Consumer")
                && (ex.Message.Contains("Status Code: 401") || ex.Message.Contains("Status Code: 403") || (ex as IntegrationApiException)?.StatusCode is 401 or 403))
            {
                // The filter lets IntegrationApiException with Origem "Consumer" propagate, since
                // refreshing the iFood token cannot fix a Consumer authorization failure. Any
                // other exception qualifies when its message contains a 401 or 403 status, or when
                // it is an IntegrationApiException whose StatusCode is 401 or 403.
                this._logger?.WriteInfo($"O acesso à API do iFood não foi autorizado. Será efetuado o refresh do token automaticamente.");

                // A single retry, with TokenIfood called with true, which the log message above
                // links to a token refresh. A failure here propagates to the caller with no
                // further attempts.
                var result = await this._orderIfoodService.GetNewEvents(await this.TokenIfood(true), this.MerchantId());
                var response = result.ContentToObject<List<NewEventsResponse>>();

                events = new ListResponse<NewEventsResponse>(response);
            }

            // Both branches wrap the deserialized list in a ListResponse the same way, so callers
            // cannot tell whether the retry path was taken.
            return events;
        }
        #endregion

    }
}
