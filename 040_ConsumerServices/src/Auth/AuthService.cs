/*
 * Obtains and keeps access tokens for the auth API, and saves encrypted credentials, the access
 * token and the refresh token through the text configuration service. Reads go through
 * GetConfigurationInternal. Writes go through SaveTokens, SaveCredentialsInternal or
 * ClearConfigurations, and each instance creates its auth client on first use. The last token
 * obtained sits in a static field shared by every instance, and GetRefreshedAccessTokenAsync tries
 * memory, the stored access token, the refresh token and then the saved credentials, in that
 * order. Public methods turn exceptions into response objects instead of throwing, and
 * AuthApiConfig picks the API address from sandbox mode and the environment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Consumer.Common.Crypto;
using Consumer.Auth.Provider;
using Consumer.Auth.Provider.Models.Auth;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Providers.Application.Jwt;
using Consumer.Providers.Application.Models;
using Consumer.ServiceAbstractions.Services.Auth.AuthModels;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.Services;
using Consumer.Services.Auth;
using Consumer.Utils.Extensions.Logging;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;

namespace Consumer.Services.Auth
{
    /// <summary>
    /// Logger is not declared here and may be null, so every log call goes through the
    /// null-conditional operator.
    /// </summary>
    public class AuthService : ServiceContext, IAuthService
    {
        /// <summary>
        /// The single key for every Encrypt and Decrypt call in this class, for credentials and
        /// both tokens alike.
        /// </summary>
        private const string SENHA = "<ENCRYPTION_KEY>";

        /// <summary>
        /// Static, so one token is shared by all AuthService instances in the process. Each
        /// successful sign-in or refresh overwrites it, and ClearConfigurations sets it to null.
        /// </summary>
        private static string activeToken;

        /// <summary>
        /// Created lazily by the two internal auth methods on their first call, then reused by this
        /// instance only.
        /// </summary>
        private Consumer.Auth.Provider.IAuthClient _authClient;

        public AuthService()
        {
        }

        internal AuthService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }

        internal AuthService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Returns null when the configuration read fails or the stored text is null or empty, so
        /// callers treat null as nothing saved. With decriptar true, a FormatException from Decrypt
        /// is logged and the raw stored text is returned instead of the decrypted text.
        /// </summary>
        private string GetConfigurationInternal(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto key, bool decriptar)
        {
            string text = null;
            SingleResponse<string> singleResponse = SrvFactory.CriarConfiguracaoTextoService(null).RetornarConfiguracao(key);
            if (!singleResponse.Success)
            {
                return text;
            }

            if (string.IsNullOrEmpty(singleResponse.Model))
            {
                return text;
            }

            if (decriptar)
            {
                try
                {
                    text = CryptoUtility.Decrypt(singleResponse.Model, SENHA);
                }
                catch (FormatException ex)
                {
                    Logger?.WriteError(ex.Message);
                    text = singleResponse.Model;
                }
            }
            else
            {
                text = singleResponse.Model;
            }

            return text;
        }

        /// <summary>
        /// Empties both stored tokens and the in-memory token. When clearCredentials is true it
        /// also empties the saved credentials and writes a general log entry, keyed by the
        /// credentials setting name, carrying the description. A null description is written to the
        /// alert log as ND.
        /// </summary>
        private void ClearConfigurations(bool clearCredentials, string description)
        {
            Logger?.WriteAlert(description ?? "ND");
            activeToken = null;
            IConfiguracaoTextoService configuracaoTextoService = SrvFactory.CriarConfiguracaoTextoService(null);
            // Empty strings are saved here rather than null; GetConfigurationInternal reads both
            // as absent.
            configuracaoTextoService.Salvar(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthAccessToken, string.Empty);
            configuracaoTextoService.Salvar(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthRefreshToken, string.Empty);
            if (clearCredentials)
            {
                configuracaoTextoService.Salvar(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthCredentials, string.Empty);
                SrvFactory.CriarLogGeralService(null).Criar(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthCredentials.ToString(), description);
            }
        }

        /// <summary>
        /// Serializes the settings to JSON, encrypts the whole string and saves it under the
        /// credentials key; ReadCredentialsInternal reverses these steps.
        /// </summary>
        private void SaveCredentialsInternal(ConsumerAuthSettings settings)
        {
            string text = JsonConvert.SerializeObject(settings);
            string value = CryptoUtility.Encrypt(text, SENHA);
            IConfiguracaoTextoService configuracaoTextoService = SrvFactory.CriarConfiguracaoTextoService(null);
            configuracaoTextoService.Salvar(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthCredentials, value);
        }

        /// <summary>
        /// Returns null when nothing is saved. Text that is not valid JSON makes DeserializeObject
        /// throw, and the callers catch that.
        /// </summary>
        private ConsumerAuthSettings ReadCredentialsInternal()
        {
            string configurationInternal = GetConfigurationInternal(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthCredentials, decriptar: true);
            if (configurationInternal == null)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<ConsumerAuthSettings>(configurationInternal);
        }

        /// <summary>
        /// Any exception from serializing, encrypting or saving is logged and returned inside the
        /// ExecutionResponse rather than thrown.
        /// </summary>
        public IExecutionResponse SaveCredentials(ConsumerAuthSettings settings)
        {
            try
            {
                SaveCredentialsInternal(settings);
                return new ExecutionResponse();
            }
            catch (Exception exception)
            {
                Logger?.WriteException(exception);
                return new ExecutionResponse(exception);
            }
        }

        /// <summary>
        /// A successful response may carry a null model when no credentials are saved.
        /// </summary>
        public SingleResponse<ConsumerAuthSettings> GetCredentials()
        {
            try
            {
                return new SingleResponse<ConsumerAuthSettings>(ReadCredentialsInternal());
            }
            catch (Exception exception)
            {
                Logger?.WriteException(exception);
                return new SingleResponse<ConsumerAuthSettings>(exception);
            }
        }

        /// <summary>
        /// A null or empty token is not encrypted and is saved as null. An auth response without a
        /// refresh token therefore replaces the stored refresh token with null.
        /// </summary>
        private void SaveTokens(string accessToken, string refreshToken)
        {
            string value = null;
            string value2 = null;
            if (!string.IsNullOrEmpty(accessToken))
            {
                value = CryptoUtility.Encrypt(accessToken, SENHA);
            }

            if (!string.IsNullOrEmpty(refreshToken))
            {
                value2 = CryptoUtility.Encrypt(refreshToken, SENHA);
            }

            IConfiguracaoTextoService configuracaoTextoService = SrvFactory.CriarConfiguracaoTextoService(null);
            configuracaoTextoService.Salvar(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthAccessToken, value);
            configuracaoTextoService.Salvar(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthRefreshToken, value2);
        }

        /// <summary>
        /// Sends the refresh token to the auth API, saves both returned tokens and returns the new
        /// access token. It does not set activeToken; the public callers do that.
        /// </summary>
        private async Task<string> AuthByRefreshTokenInternalAsync(RefreshCredentialsRequest request)
        {
            if (_authClient == null)
            {
                _authClient = AuthClient.CreateClient(AuthApiConfig.GetApiSettings());
            }

            AuthResponse authResponse = await _authClient.Auth.RefreshTokenAsync(request);
            if (authResponse.HasError())
            {
                Logger?.WriteAlert(authResponse.StatusCode.ToString());
                // The request JSON is logged only while a debugger is attached; the response JSON
                // is logged in every case.
                if (Debugger.IsAttached)
                {
                    Logger?.WriteAlert(authResponse.JsonRequest);
                }

                Logger?.WriteAlert(authResponse.JsonResponse);
                // Any 4xx status, such as 401 or 403, becomes UnauthorizedAccessException. Other
                // error codes, such as 500, become RuleValidationException, which the public
                // methods catch and report differently.
                if ((int)authResponse.StatusCode >= 400 && (int)authResponse.StatusCode < 500)
                {
                    throw new UnauthorizedAccessException(authResponse.ErrorMessage);
                }

                throw new RuleValidationException(authResponse.ErrorMessage);
            }

            SaveTokens(authResponse.AccessToken, authResponse.RefreshToken);
            return authResponse.AccessToken;
        }

        /// <summary>
        /// Same flow as the refresh path but with a user name and password. The only difference in
        /// error handling is that the status code is written as an error instead of an alert.
        /// </summary>
        private async Task<string> AuthByUserNamePasswordInternalAsync(AuthenticateCredentialsRequest request)
        {
            if (_authClient == null)
            {
                _authClient = AuthClient.CreateClient(AuthApiConfig.GetApiSettings());
            }

            AuthResponse authResponse = await _authClient.Auth.AuthenticateAsync(request);
            if (authResponse.HasError())
            {
                Logger?.WriteError(authResponse.StatusCode.ToString());
                if (Debugger.IsAttached)
                {
                    Logger?.WriteAlert(authResponse.JsonRequest);
                }

                Logger?.WriteAlert(authResponse.JsonResponse);
                if ((int)authResponse.StatusCode >= 400 && (int)authResponse.StatusCode < 500)
                {
                    throw new UnauthorizedAccessException(authResponse.ErrorMessage);
                }

                throw new RuleValidationException(authResponse.ErrorMessage);
            }

            SaveTokens(authResponse.AccessToken, authResponse.RefreshToken);
            return authResponse.AccessToken;
        }

        /// <summary>
        /// Null or empty counts as invalid before IsExpired is called.
        /// </summary>
        private bool HasValidAuthAccessToken(string accessToken)
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                return false;
            }

            return !accessToken.IsExpired();
        }

        /// <summary>
        /// Applies the same rule as the access-token check, to the refresh token.
        /// </summary>
        private bool HasValidAuthRefreshToken(string refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken))
            {
                return false;
            }

            return !refreshToken.IsExpired();
        }

        /// <summary>
        /// Signs in with the saved credentials, including their code, and puts the result in the
        /// shared token. No stored or in-memory token is checked first.
        /// </summary>
        public async Task<SingleResponse<string>> AuthAsync()
        {
            try
            {
                ConsumerAuthSettings consumerAuthSettings = ReadCredentialsInternal();
                if (consumerAuthSettings == null)
                {
                    // The catch below handles this the same way as a 4xx from the auth API.
                    throw new UnauthorizedAccessException("Não foi possível ler as credenciais!");
                }

                AuthenticateCredentialsRequest request = new AuthenticateCredentialsRequest(consumerAuthSettings.User, consumerAuthSettings.Password, consumerAuthSettings.Code);
                activeToken = await AuthByUserNamePasswordInternalAsync(request);
                return new SingleResponse<string>(activeToken);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger?.WriteException(ex);
                // Unlike the two catches below, this one does not pass the exception to the
                // constructor. It builds the response with success: true and the message, then
                // attaches the exception afterwards.
                SingleResponse<string> singleResponse = new SingleResponse<string>(success: true, ex.Message);
                singleResponse.Exception = ex;
                return singleResponse;
            }
            catch (RuleValidationException exception)
            {
                // Only the message is logged here, without the full exception that WriteException
                // receives elsewhere.
                Logger?.WriteError(exception.Message);
                return new SingleResponse<string>(exception);
            }
            catch (Exception exception2)
            {
                Logger?.WriteException(exception2);
                return new SingleResponse<string>(exception2);
            }
        }

        /// <summary>
        /// Sends only a user name and password, without a code. They are not saved as credentials;
        /// only the resulting tokens are stored.
        /// </summary>
        public async Task<SingleResponse<string>> AuthAsync(string user, string password)
        {
            try
            {
                AuthenticateCredentialsRequest request = new AuthenticateCredentialsRequest(user, password);
                activeToken = await AuthByUserNamePasswordInternalAsync(request);
                return new SingleResponse<string>(activeToken);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger?.WriteException(ex);
                SingleResponse<string> singleResponse = new SingleResponse<string>(success: true, ex.Message);
                singleResponse.Exception = ex;
                return singleResponse;
            }
            catch (RuleValidationException exception)
            {
                Logger?.WriteError(exception.Message);
                return new SingleResponse<string>(exception);
            }
            catch (Exception exception2)
            {
                Logger?.WriteException(exception2);
                return new SingleResponse<string>(exception2);
            }
        }

        /// <summary>
        /// Works like the two-argument overload but also sends the code. Again the credentials
        /// themselves are not saved.
        /// </summary>
        public async Task<SingleResponse<string>> AuthAsync(string user, string password, int code)
        {
            try
            {
                AuthenticateCredentialsRequest request = new AuthenticateCredentialsRequest(user, password, code);
                activeToken = await AuthByUserNamePasswordInternalAsync(request);
                return new SingleResponse<string>(activeToken);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger?.WriteException(ex);
                SingleResponse<string> singleResponse = new SingleResponse<string>(success: true, ex.Message);
                singleResponse.Exception = ex;
                return singleResponse;
            }
            catch (RuleValidationException exception)
            {
                Logger?.WriteError(exception.Message);
                return new SingleResponse<string>(exception);
            }
            catch (Exception exception2)
            {
                Logger?.WriteException(exception2);
                return new SingleResponse<string>(exception2);
            }
        }

        /// <summary>
        /// Refreshes with whatever refresh token is stored, without checking whether it has
        /// expired. If none is saved, the request is built with null and the API decides the
        /// outcome.
        /// </summary>
        public async Task<SingleResponse<string>> AuthByRefreshTokenAsync()
        {
            try
            {
                string configurationInternal = GetConfigurationInternal(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthRefreshToken, decriptar: true);
                RefreshCredentialsRequest request = new RefreshCredentialsRequest(configurationInternal);
                activeToken = await AuthByRefreshTokenInternalAsync(request);
                return new SingleResponse<string>(activeToken);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger?.WriteException(ex);
                SingleResponse<string> singleResponse = new SingleResponse<string>(success: true, ex.Message);
                singleResponse.Exception = ex;
                return singleResponse;
            }
            catch (RuleValidationException exception)
            {
                Logger?.WriteError(exception.Message);
                return new SingleResponse<string>(exception);
            }
            catch (Exception exception2)
            {
                Logger?.WriteException(exception2);
                return new SingleResponse<string>(exception2);
            }
        }

        /// <summary>
        /// Returns the first usable token from four sources in order: the in-memory token, the
        /// stored access token, a refresh using a valid stored refresh token, then a sign-in with
        /// the saved credentials. For example, if the in-memory token has expired and the stored
        /// access token is empty but the refresh token is still valid, the third step calls the API
        /// and returns its token.
        /// </summary>
        public async Task<SingleResponse<string>> GetRefreshedAccessTokenAsync()
        {
            try
            {
                if (HasValidAuthAccessToken(activeToken))
                {
                    return new SingleResponse<string>(activeToken);
                }

                // This overwrites the in-memory token even when the stored value is also invalid;
                // the later steps replace it.
                activeToken = GetConfigurationInternal(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthAccessToken, decriptar: true);
                if (HasValidAuthAccessToken(activeToken))
                {
                    return new SingleResponse<string>(activeToken);
                }

                string configurationInternal = GetConfigurationInternal(Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoTextoModels.ConfiguracoesTexto.ConsumerAuthRefreshToken, decriptar: true);
                // An exception from the refresh call goes straight to the catch blocks. The
                // credential sign-in below runs only when the refresh token is missing or expired,
                // or when the refreshed token is not valid.
                if (HasValidAuthRefreshToken(configurationInternal))
                {
                    RefreshCredentialsRequest request = new RefreshCredentialsRequest(configurationInternal);
                    activeToken = await AuthByRefreshTokenInternalAsync(request);
                    if (HasValidAuthAccessToken(activeToken))
                    {
                        return new SingleResponse<string>(activeToken);
                    }
                }

                ConsumerAuthSettings consumerAuthSettings = ReadCredentialsInternal();
                if (consumerAuthSettings == null)
                {
                    throw new UnauthorizedAccessException("Não foi possível ler as credenciais!");
                }

                AuthenticateCredentialsRequest request2 = new AuthenticateCredentialsRequest(consumerAuthSettings.User, consumerAuthSettings.Password, consumerAuthSettings.Code);
                activeToken = await AuthByUserNamePasswordInternalAsync(request2);
                // A token that is empty or already expired right after sign-in is reported as
                // unauthorized.
                if (!HasValidAuthAccessToken(activeToken))
                {
                    throw new UnauthorizedAccessException("AccessToken inválido!");
                }

                return new SingleResponse<string>(activeToken);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger?.WriteException(ex);
                SingleResponse<string> singleResponse = new SingleResponse<string>(success: true, ex.Message);
                singleResponse.Exception = ex;
                return singleResponse;
            }
            catch (RuleValidationException exception)
            {
                Logger?.WriteError(exception.Message);
                return new SingleResponse<string>(exception);
            }
            catch (Exception exception2)
            {
                Logger?.WriteException(exception2);
                return new SingleResponse<string>(exception2);
            }
        }

        /// <summary>
        /// Leaves the saved credentials in place, so a later GetRefreshedAccessTokenAsync can still
        /// sign in with them. Errors are only logged.
        /// </summary>
        public void ClearTokens(string description)
        {
            try
            {
                ClearConfigurations(clearCredentials: false, description);
            }
            catch (Exception exception)
            {
                Logger?.WriteException(exception);
            }
        }

        /// <summary>
        /// Also erases the saved credentials and records the description in the general log. Errors
        /// are only logged.
        /// </summary>
        public void Logout(string description)
        {
            try
            {
                ClearConfigurations(clearCredentials: true, description);
            }
            catch (Exception exception)
            {
                Logger?.WriteException(exception);
            }
        }

        /// <summary>
        /// Acts only on a 401 status, clearing tokens and credentials as Logout does, with the
        /// description Unauthorized. Any other status leaves everything unchanged.
        /// </summary>
        public void ValidateResponse(Response response)
        {
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                try
                {
                    ClearConfigurations(clearCredentials: true, "Unauthorized");
                }
                catch (Exception exception)
                {
                    Logger?.WriteException(exception);
                }
            }
        }

        /// <summary>
        /// Applies the private check: false for null, empty or expired, true otherwise.
        /// </summary>
        public bool ValidateAccessToken(string accessToken)
        {
            bool result = false;
            if (HasValidAuthAccessToken(accessToken))
            {
                result = true;
            }

            return result;
        }
    }
    /// <summary>
    /// Only sandbox mode reads a local settings file. Production uses the production address, or
    /// AUTH_API_ADDRESS when set.
    /// </summary>
    public static class AuthApiConfig
    {
        /// <summary>
        /// The file lives in a fixed subfolder of LocalApplicationData. Any exception while reading
        /// or deserializing it, for example when the file is absent, yields the built-in sandbox
        /// address instead.
        /// </summary>
        public static AuthSettings GetApiSettings()
        {
            if (Sandbox.IsSandbox)
            {
                try
                {
                    return Consumer.Core.Json.JsonConverter.Deserialize<AuthSettings>(File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CALVONO Tecnologia\\CreateInstall", "MeldaNiaApiSettings.config")));
                }
                catch (Exception)
                {
                    return GetApiSettingsSandbox();
                }
            }

            return GetApiSettingsProduction();
        }

        private static AuthSettings GetApiSettingsSandbox()
        {
            return new AuthSettings
            {
                AuthApiAddress = "https://auth-sandbox.pdvauth.example/api/v1"
            };
        }

        private static AuthSettings GetApiSettingsProduction()
        {
            return new AuthSettings
            {
                // AUTH_API_ADDRESS, when set, points the sign-in at another host (a local stand-in).
                AuthApiAddress = Environment.GetEnvironmentVariable("AUTH_API_ADDRESS") ?? "https://auth.pdvauth.example/api/v1"
            };
        }

        private static AuthSettings GetApiSettingsBeta()
        {
            return new AuthSettings
            {
                AuthApiAddress = "https://auth-beta.pdvauth.example/api/v1"
            };
        }
    }
    /// <summary>
    /// Expression-bodied constants: a five-minute delay and two resource names.
    /// </summary>
    public static class ResourceErrors
    {
        public static TimeSpan DelayForNextTrial => TimeSpan.FromMinutes(5.0);

        public static string Connect => "connect";

        public static string MeldaNia => "meldania";
    }
}
