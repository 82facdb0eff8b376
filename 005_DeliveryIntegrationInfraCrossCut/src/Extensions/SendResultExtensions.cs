/*
 * Reads a SendResult as type T. Asking for bool returns the success flag, a failure with content
 * throws IntegrationApiException, and every other case deserializes Content.
 */
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Infra.CrossCutting.ExtensionMethods;

namespace DeliveryIntegration.Infra.CrossCutting.Extensions
{
    public static class SendResultExtensions
    {
        public static T ContentToObject<T>(this SendResult self, bool withDefaultOptions = false)
        {
            if (typeof(T) == typeof(bool))
                return (T)(object)self.Success;

            // A failure whose Content is null or empty does not throw here. It falls through to
            // deserialization.
            if (!self.Success && !string.IsNullOrEmpty(self.Content))
                throw new IntegrationApiException(
                    self.StatusCode,
                    null,
                    self.Content,
                    IntegrationApiException.EhPermanente(self.StatusCode),
                    null,
                    false);

            return self.Content.DeserializeToObject<T>(withDefaultOptions);
        }
    }
}
