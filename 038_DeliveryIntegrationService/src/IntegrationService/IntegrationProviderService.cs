/*
 * Prepares a delivery provider for use, and acts only for Keeta: it reads the stored settings,
 * checks for an authorization code, and fetches the app secret. The secret is cached in the static
 * KeetaFlyweight.OnlineSettings, which is shared across the process. Once a non-empty secret is
 * cached, later unforced calls return without a remote request. Errors never escape; they are
 * logged and returned inside the IExecutionResponse.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Service.Keeta;
using DeliveryIntegration.Service.Keeta.Utils;
using System;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.IntegrationService
{
    /// <summary>
    /// Classe de serviço responsável pela inicialização das operações
    /// </summary>
    public class IntegrationProviderService : IIntegrationProviderService
    {
        private readonly ILogger _logger;
        private readonly ConsumerSettingsModel _consumerSettings;
        private readonly IProviderKeetaService _keetaProviderService;
        private readonly IAppSettingsService _appSettingsService;

        public IntegrationProviderService
        (
            ILogger logger,
            ConsumerSettingsModel consumerSettings,
            IProviderKeetaService keetaProviderService,
            IAppSettingsService appSettingsService
        )
        {
            _logger = logger;
            _consumerSettings = consumerSettings;
            _keetaProviderService = keetaProviderService;
            _appSettingsService = appSettingsService;
        }

        /// <summary>
        /// Inicializa as configurações de uma provider
        /// </summary>
        /// <param name="provider">Integração que será inicializada</param>
        /// <returns>Retorna uma Task do tipo IExecutionResponse com o resultado da inicialização</returns>
        public async Task<IExecutionResponse> InicializarAsync(OrderOriginProvider provider, bool forcarAtualizacao = false)
        {

            //Verifica todas as configurações utilizadas pela provider Keeta e salva o resultado na memória.
            try
            {
                // This is logged on every call, before the provider check, so providers the switch
                // ignores are recorded too.
                _logger?.WriteAlert($"Inicialização requisitada: {provider} (forçar: {forcarAtualizacao}");

                switch (provider)
                {
                    case OrderOriginProvider.Keeta:
                        {
                            // Settings are looked up by the provider's numeric enum value; the
                            // read happens even when forced, although its result is then not
                            // checked.
                            AppSettingsModel appSettings = _appSettingsService.Ler((short)provider);

                            #region Verificar se o AuthorizationCode está no banco, se não estiver enviar uma mensagem e um erro, se estiver valida se o AppSecret tá no banco é fazer request no endpoint do keeta atualizar ele se recusar do erro.

                            // Forcing skips both guards below, the authorization-code check
                            // included, and always refetches the secret.
                            if (forcarAtualizacao is false)
                            {
                                // Null settings or a null KeetaConfig count as a missing code
                                // because of the null-conditional chain.
                                if (string.IsNullOrEmpty(appSettings?.KeetaConfig?.AuthorizationCode))
                                {
                                    var mensagem = $"Keeta AuthorizationCode é nulo ou vazio.";
                                    _logger?.WriteAlert(mensagem);
                                    return new ExecutionResponse(true, mensagem);

                                }
                                // A cached non-empty secret is reused; for example, a second
                                // unforced call after a successful first one returns here without
                                // contacting Keeta.
                                if (!string.IsNullOrEmpty(KeetaFlyweight.OnlineSettings?.AppSecret))
                                {
                                    var mensagem = $"Keeta AppSecret em cache já está preenchido.";
                                    _logger?.WriteAlert(mensagem);
                                    return new ExecutionResponse(true, mensagem);
                                }
                            }

                            #endregion

                            var appSecretResponse = await _keetaProviderService.GetAppInfoAsync();
                            // When ThrowWhenFalse throws, the cached settings stay untouched and
                            // the catch turns the exception into the returned response.
                            appSecretResponse.ThrowWhenFalse();

                            // This replaces the whole shared settings object with one that holds
                            // only the new secret.
                            KeetaFlyweight.OnlineSettings = new KeetaOnlineServiceSettings()
                            {
                                AppSecret = appSecretResponse.Model
                            };

                            // An empty secret is only logged; the settings are still replaced and
                            // the default ExecutionResponse is returned.
                            if (string.IsNullOrEmpty(KeetaFlyweight.OnlineSettings?.AppSecret))
                            {
                                _logger?.WriteAlert($"AppSecret obtido é nulo ou vazio.");
                            }
                            break;
                        }
                }

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }
    }
}
