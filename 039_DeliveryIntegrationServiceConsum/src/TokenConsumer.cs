/*
 * Gets the Consumer access token through the callback in the settings and logs each failure with
 * the calling origin. An authorization refusal becomes an IntegrationApiException, and any other
 * failure is rethrown.
 */
using System;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Models;
using Consumer.Utils.Extensions.Logging;

namespace DeliveryIntegration.Service.Consumer
{
    public class TokenConsumer
    {
        private ILogger _logger;
        private readonly ConsumerSettingsModel _consumerSettings;

        public TokenConsumer()
        {

        }

        public TokenConsumer(ILogger logger, ConsumerSettingsModel consumerSettings)
        {
            _logger = logger;
            _consumerSettings = consumerSettings;
        }

        public async Task<string> ObterTokenAsync(string origem)
        {
            string tokenConsumer = null;
            try
            {
                tokenConsumer = await _consumerSettings?.GetAccessTokenCallback?.Invoke();
                // A null or empty token counts as a failure and goes to the general catch below.
                if (string.IsNullOrEmpty(tokenConsumer))
                    throw new Exception("Não foi possível obter o token do Consumer.");
            }
            catch (Exception ex) when (ex.Message.Contains("Status Code: 401") || ex.Message.Contains("Status Code: 403"))
            {
                // 401 and 403 are recognised only by text in the exception message, matching the
                // "Status Code: N" wording that ConsumerApiException puts in its message.
                _logger?.WriteException(ex);
                string msg = $"O acesso à API do Consumer não foi autorizado: {origem}.";
                _logger?.WriteError(msg);
                throw new IntegrationApiException(null, null, ex.Message, true, "Consumer");
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                string msg = $"Erro ao obter o token do Consumer: {origem}.";
                _logger?.WriteError(msg);
                // throw; rethrows the exception with its original stack trace.
                throw;
            }

            return tokenConsumer;
        }
    }
}
