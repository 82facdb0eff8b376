/*
 * Per-consumer settings holding one configuration object per delivery provider plus a
 * disconnection marker. Every member is a plain settable property with no default, so any provider
 * section is null until assigned. Desconexao follows its own rule: a non-null value marks the
 * provider disconnected.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using DeliveryIntegration.Domain.Models.CustomApi;
using DeliveryIntegration.Domain.Models.Didi;

namespace DeliveryIntegration.Domain.Models
{
    public class AppSettingsModel
    {
        public IfoodConfig IfoodConfig { get; set; }
        public RappiConfig RappiConfig { get; set; }
        public UberEatsConfig UberEatsConfig { get; set; }
        public DeliveryCustomApiConfig DeliveryCustomApiConfig { get; set; }
        public DidiConfig DidiConfig { get; set; }
        public DeliveryIntegration.Domain.Models.OpenDelivery.OpenDeliveryConfig OpenDeliveryConfig { get; set; }
        public DeliveryIntegration.Domain.Models.Keeta.KeetaConfig KeetaConfig { get; set; }

        /// <summary>
        /// Marca o provider como desconectado. Atribuir null para indicar que está conectado.
        /// </summary>
        public DesconexaoProvider Desconexao { get; set; }
    }

    public class IfoodConfig
    {
        public string UserCode { get; set; }
        public string MerchantsIds { get; set; }
        public string AuthorizationCodeVerifier { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        /// <summary>
        /// Both expiries are nullable, so null is a valid state before any token is stored.
        /// </summary>
        public DateTime? TokenExpiresIn { get; set; }
        public DateTime? RefreshTokenExpiresIn { get; set; }
    }

    public class RappiConfig
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string AccessToken { get; set; }
        public DateTime? TokenExpiresIn { get; set; }
    }

    /// <summary>
    /// Declares no members; it still gives the UberEats slot its own type.
    /// </summary>
    public class UberEatsConfig
    {
    }
}
