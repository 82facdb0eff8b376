/*
 * Merchant credentials and token state for the Keeta integration. Both token dates are nullable,
 * so null means nothing has been recorded yet.
 */
using System;

namespace DeliveryIntegration.Domain.Models.Keeta
{
    public class KeetaConfig
    {
        public string MerchantId { get; set; }
        public string ClientId { get; set; }
        public string AuthToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime? TokenExpiresIn { get; set; }
        public string AuthorizationCode { get; set; }
        public string AuthorizationId { get; set; }
        public DateTime? TokenCreatedAt { get; set; }
    }
}
