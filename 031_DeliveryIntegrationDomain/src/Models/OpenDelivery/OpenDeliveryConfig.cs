/*
 * Holds one sub-provider's merchant id and client credentials, plus an AuthToken with a
 * TokenExpiresIn time. Provider and TokenExpiresIn are nullable, so either may be unset.
 */
using System;
using DeliveryIntegration.Domain.Enumerators;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    /// <summary>
    /// Stored credentials for one Open Delivery sub-provider.
    /// </summary>
    public class OpenDeliveryConfig
    {
        public OpenDeliveryOriginProvider? Provider { get; set; }
        public string MerchantId { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string AuthToken { get; set; }
        public DateTime? TokenExpiresIn { get; set; }
    }
}
