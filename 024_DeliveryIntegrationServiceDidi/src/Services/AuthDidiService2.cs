/*
 * Keeps the provider access token stored in app settings current. ObterToken returns the saved
 * token while its expiry is in the future. Otherwise it gets a Consumer token through the settings
 * callback, asks the Consumer API for a provider authorization, and on an authorization refusal
 * falls back to refresh-then-authorize before saving the new token and expiry.
 * ControleRenovacaoToken gates renewal, and each failure is recorded through it as a refusal or as
 * transient, which yields the IntegrationApiException that is thrown. Settings are reread on each
 * call, which is how a token saved by another flow is detected.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Didi;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;
using DeliveryIntegration.Service.Consumer;
using DeliveryIntegration.Service.Consumer.Interfaces;
using DeliveryIntegration.Service.Consumer.Models.Didi.Auth;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Service.Didi.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Didi.Services
{
    public class AuthDidiService2 : DidiBaseService, IAuthDidiService2
    {
        /// <summary>
        /// ObterToken lets an IntegrationApiException whose Origem equals this name pass without
        /// logging it again.
        /// </summary>
        private const string NomeProvider = "99Food";

        private readonly ConsumerSettingsModel _consumerSettingsModel;
        private readonly IAppSettingsService _appSettingsService;
        private readonly IDidiApiConsumerService _didiConsumerService;
        private readonly ControleRenovacaoToken _controleRenovacao;
        /// <summary>
        /// Provider key for every settings read and save in this class.
        /// </summary>
        private short providerid = (short)OrderOriginProvider.Didi;

        public AuthDidiService2(
            ILogger logger,
            ConsumerSettingsModel consumerSettingsModel,
            IAppSettingsService appSettingsService,
            IDidiApiConsumerService didiConsumerService) : base(logger)
        {
            _consumerSettingsModel = consumerSettingsModel;
            _appSettingsService = appSettingsService;
            _didiConsumerService = didiConsumerService;
            // Built once per service instance and used by every renewal step below.
            _controleRenovacao = new ControleRenovacaoToken(providerid, NomeProvider, appSettingsService, logger);
        }

        /// <summary>
        /// Gets the Consumer token through the configured callback, using origem only to label log
        /// messages. Errors whose message contains status 401 or 403 are logged and rethrown as
        /// IntegrationApiException with origin Consumer. All other errors are logged and rethrown
        /// unchanged.
        /// </summary>
        private async Task<string> ObterTokenConsumerInternalAsync(string origem)
        {
            string tokenConsumer = null;

            try
            {
                tokenConsumer = await _consumerSettingsModel?.GetAccessTokenCallback?.Invoke();

                // An empty token is thrown as a generic exception without a status code in its
                // message, so it lands in the second catch and is logged as a Consumer token
                // error.
                if (string.IsNullOrEmpty(tokenConsumer))
                {
                    throw new Exception("Não foi possível obter o token do Consumer.");
                }
            }
            catch (Exception ex) when (ex.Message.Contains("Status Code: 401") ||
                                       ex.Message.Contains("Status Code: 403"))
            {
                _logger?.WriteException(ex);
                string mensagem = "O acesso à API do Consumer não foi autorizado: " + origem + ".";
                _logger?.WriteError(mensagem);
                throw new IntegrationApiException(null, null, ex.Message, true, "Consumer");
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                string mensagem = "Erro ao obter o token do Consumer: " + origem + ".";
                _logger?.WriteError(mensagem);
                throw;
            }

            return tokenConsumer;
        }

        /// <summary>
        /// Obtém o token Consumer para uso do provider.
        /// </summary>
        public async Task<string> ObterTokenConsumerAsync()
        {
            try
            {
                // Errors are logged again here before the rethrow, so one failure shows up twice
                // in the log.
                return await ObterTokenConsumerInternalAsync("ObterTokenConsumerAsync");
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Obtém o token da 99Food renovando, se necessário, pela API Consumer.
        /// </summary>
        public async Task<string> ObterToken(bool forcarRefresh = false)
        {
            string tokenConsumer = "";

            try
            {
                // Settings are read fresh on each call, and appSettings is the snapshot that is
                // later updated and saved.
                var appSettings = _appSettingsService.Ler(providerid);
                var didiConfig = appSettings.DidiConfig;

                // The shop id is required by the authorization calls, so the method stops here
                // before touching the renewal control.
                if (string.IsNullOrEmpty(didiConfig.AppShopId))
                {
                    throw new Exception("Configuração da 99Food inválido.");
                }

                // Runs before the expiry check, so the connection check applies even when a saved
                // token is reused.
                _controleRenovacao.GarantirConectado(appSettings.Desconexao);

                // Reutiliza o token salvo se ainda estiver válido, a menos que forcarRefresh
                // peça a renovação.
                if (!forcarRefresh && didiConfig.TokenExpiresIn > DateTime.Now)
                {
                    // A null TokenExpiresIn, as left by LimparAutenticacao, makes the comparison
                    // false, so such a config goes on to renewal.
                    return didiConfig.AuthToken;
                }

                // Reached only when renewing, so the wait check never applies to a reused token.
                _controleRenovacao.GarantirForaDaEspera();
                _logger?.WriteInfo("Atualizando o token da 99Food.");

                tokenConsumer = await ObterTokenConsumerInternalAsync("DeliveryIntegration.DidiService.TokenDidi");
                // Returns null only when the retry was refused but another flow had already saved
                // a newer, still valid token.
                var didiTokenResponse = await RenovarTokenInternalAsync(tokenConsumer, didiConfig);

                // Outra chamada da API renovou o token enquanto esta tentava. Não há o que fazer:
                // o snapshot de cima já virou obsoleto, e o token salvo pelo outro fluxo é o válido.
                if (didiTokenResponse == null)
                {
                    return LerConfiguracaoInternal().AuthToken;
                }

                // Only AppId, token and expiry change; the rest of the snapshot read at the start
                // is saved back as read.
                var atualizado = appSettings;
                atualizado.DidiConfig.AppId = didiTokenResponse.AppId;
                atualizado.DidiConfig.AuthToken = didiTokenResponse.AccessToken;
                // The expiry is converted with UnixTimeStampToDateTime and compared against
                // DateTime.Now on the next call.
                atualizado.DidiConfig.TokenExpiresIn = didiTokenResponse.TokenExpirationTime.UnixTimeStampToDateTime();

                _appSettingsService.SalvarConfig(providerid, atualizado);
                didiConfig = atualizado.DidiConfig;

                // Recorded only after the save, so a failing save does not count as a success.
                _controleRenovacao.RegistrarSucesso();
                _logger?.WriteInfo("Token da 99Food atualizado com sucesso.");

                return didiConfig.AuthToken;
            }
            catch (IntegrationApiException ex) when (ex.Origem == NomeProvider)
            {
                // Já registrada por dentro (RegistrarRecusa / RegistrarFalhaTransitoria).
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure, including Consumer token and settings errors, is logged
                // once more here and rethrown.
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Renova o token do gestor. Se a 99Food recusar a autorização, tenta o refresh
        /// e uma nova autorização.
        /// </summary>
        private async Task<DidiTokenResponse> RenovarTokenInternalAsync(
            string tokenConsumer,
            DidiConfig lido)
        {
            // Both the first try and the retry use the gestor client id from the Consumer settings
            // and the shop id from the snapshot.
            var clientId = _consumerSettingsModel.ClientIdGestor;
            var appShopId = lido.AppShopId;

            DidiTokenResponse tokenAutorizacao;
            try
            {
                tokenAutorizacao = await _didiConsumerService.TokenAuthorizationAsync(
                    tokenConsumer, clientId, appShopId);
            }
            catch (ConsumerApiException erro) when (EhRecusaDidi(erro))
            {
                _logger?.WriteInfo("Token da 99Food não obtido (errno " + erro.CodigoErro + ": " + erro.DescricaoErro + "); tentando a renovação.");
                // A refusal is not final here: null sends control to the refresh-then-authorize
                // retry below, while any other failure is recorded and thrown at once.
                tokenAutorizacao = null;
            }
            catch (Exception falha)
            {
                throw RegistrarFalhaRenovacao(falha, appShopId);
            }

            if (tokenAutorizacao != null)
            {
                return tokenAutorizacao;
            }

            try
            {
                // The refresh result is discarded; only the token from the authorization that
                // follows is used.
                await _didiConsumerService.TokenRefreshAsync(
                    tokenConsumer, clientId, appShopId);

                tokenAutorizacao = await _didiConsumerService.TokenAuthorizationAsync(
                    tokenConsumer, clientId, appShopId);
            }
            catch (ConsumerApiException falha) when (EhRecusaDidi(falha))
            {
                // A outra chamada pode ter renovado enquanto a de refresh falhava.
                if (LerTokenRenovadoPorOutroFluxo(lido) != null)
                {
                    // Null tells ObterToken to return the token saved by the other flow and to
                    // save nothing itself.
                    return null;
                }
                throw RegistrarFalhaRenovacao(falha, appShopId);
            }
            catch (Exception falha)
            {
                throw RegistrarFalhaRenovacao(falha, appShopId);
            }

            if (tokenAutorizacao == null)
            {
                // A successful call that brings no token is recorded as transient with no status
                // code, not as a refusal.
                throw _controleRenovacao.RegistrarFalhaTransitoria(null, new Exception("A 99Food respondeu com sucesso, mas sem token."));
            }

            return tokenAutorizacao;
        }

        /// <summary>
        /// Errnos da 99Food tratados como recusa da autorização.
        /// </summary>
        private static readonly HashSet<int> ErrnoAutorizacaoRecusada = new HashSet<int>
        {
            DidiErrorCodes.AuthTokenFailed,
            DidiErrorCodes.AuthTokenShop,
            DidiErrorCodes.AuthTokenExpired
        };

        /// <summary>
        /// Recusa da 99Food: erro do provider com um dos errnos de autorização.
        /// Não depende do status HTTP.
        /// </summary>
        private static bool EhRecusaDidi(ConsumerApiException erro)
        {
            // Both conditions must hold: the exception is flagged as a provider refusal, and its
            // code parses as one of the listed numbers. A non-numeric code is never a refusal,
            // whatever the flag says.
            return erro.RecusaDoProvider &&
                   int.TryParse(erro.CodigoErro, out var errno) &&
                   ErrnoAutorizacaoRecusada.Contains(errno);
        }

        /// <summary>
        /// Se o refresh falhou mas o token salvo mudou e ainda vale, outro fluxo renovou
        /// a credencial entre a leitura e a chamada.
        /// </summary>
        private string LerTokenRenovadoPorOutroFluxo(DidiConfig lido)
        {
            // Rereads settings from the store, so a token saved after lido was read can be seen.
            var atual = LerConfiguracaoInternal();

            if (string.IsNullOrEmpty(atual?.AuthToken))
                return null;

            // Both a different token and a future expiry are required. For example, a token that
            // has changed but has already expired still yields null, and the refusal is then
            // recorded.
            var mudou = atual.AuthToken != lido.AuthToken;
            var aindaValido = atual.TokenExpiresIn > DateTime.Now;

            if (!mudou || !aindaValido)
                return null;

            _logger?.WriteInfo("[99Food] Renovação do token recusada, mas outro fluxo já tinha renovado: segue com o token novo.");
            return atual.AuthToken;
        }

        /// <summary>
        /// Recusa da 99Food → registra a recusa. Demais falhas → registra a falha
        /// transitória.
        /// </summary>
        private IntegrationApiException RegistrarFalhaRenovacao(Exception falha, string appShopId)
        {
            // For example, a ConsumerApiException flagged as a provider refusal with code
            // AuthTokenExpired is recorded as a refusal for this shop. An exception that is not a
            // ConsumerApiException is recorded as transient with a null status.
            if (falha is ConsumerApiException erro && EhRecusaDidi(erro))
            {
                string mensagem = "A 99Food recusou o token (errno " + erro.CodigoErro + "): " + erro.DescricaoErro + ".";

                return _controleRenovacao.RegistrarRecusa(appShopId, mensagem, falha);
            }

            return _controleRenovacao.RegistrarFalhaTransitoria((falha as ConsumerApiException)?.StatusCode, falha);
        }
        /// <summary>
        /// Gets a gestor token without a shop id or cached settings: it takes the Consumer token,
        /// calls GetTokenAsync directly and never saves the result. A null response becomes a
        /// RuleValidationException, and every failure is logged and rethrown.
        /// </summary>
        public async Task<string> ObterTokenSemAppShopId()
        {
            string tokenGestor = null;

            try
            {
                _logger?.WriteInfo("Obtenção de token da 99Food.");
                string tokenConsumer = await ObterTokenConsumerInternalAsync("ObterTokenSemAppShopId");

                var getDidiTokenResponse = await _didiConsumerService.GetTokenAsync(tokenConsumer);

                if (getDidiTokenResponse == null)
                {
                    throw new RuleValidationException("Falha na obtenção do token da 99Food.");
                }

                tokenGestor = getDidiTokenResponse.AccessToken;
            }
            catch (RuleValidationException ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }

            return tokenGestor;
        }

        private DidiConfig LerConfiguracaoInternal()
        {
            var provider = _appSettingsService.Ler(providerid);
            return provider.DidiConfig;
        }

        /// <summary>
        /// Rereads the whole settings and replaces only DidiConfig, so the other fields keep their
        /// stored values.
        /// </summary>
        private void SalvarConfiguracaoInternal(DidiConfig config)
        {
            var appSettings = _appSettingsService.Ler(providerid);
            appSettings.DidiConfig = config;
            _appSettingsService.SalvarConfig(providerid, appSettings);
        }

        public DidiConfig LerConfiguracao()
        {
            return LerConfiguracaoInternal();
        }

        public void SalvarConfiguracao(DidiConfig config)
        {
            SalvarConfiguracaoInternal(config);
        }

        /// <summary>
        /// Limpa a desconexão registrada por `origem` e reinicia a espera da renovação.
        /// </summary>
        public void LimparDesconexao(string origem)
        {
            // Clears the stored disconnection for this origin first, then restarts the renewal
            // control's wait.
            _appSettingsService.LimparDesconexao(providerid, origem);
            _controleRenovacao.ReiniciarEspera();
        }

        public void LimparAutenticacao()
        {
            // With token and expiry cleared, the next ObterToken call renews, because a null
            // expiry never passes the validity check.
            var didiConfig = LerConfiguracaoInternal();
            didiConfig.AuthToken = null;
            didiConfig.TokenExpiresIn = null;
            SalvarConfiguracaoInternal(didiConfig);
        }
    }
}
