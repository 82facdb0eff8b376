/*
 * Holds settings for third-party integrations as plain strings: tag, analytics, map and
 * site-verification ids, pixel ids and tokens, raw head and body content, and a messaging group of
 * client credentials, ids and switches.
 */
using System;

namespace MeldaNia.Dto.CardapioPublicacao
{
    [Serializable]
    public class IntegracoesCardapioRequest
    {
        public string GoogleTagManagerId { get; set; }
        public string GoogleAnalyticsId { get; set; }
        public string GoogleMapsApiKey { get; set; }
        public string GoogleSiteVerification { get; set; }
        public string FacebookPixelId { get; set; }
        public string FacebookTokenCAPI { get; set; }
        public string ConteudoGenericoHead { get; set; }
        public string ConteudoGenericoBody { get; set; }

        #region WhatsApp

        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string AccessToken { get; set; }
        public string WebhookVerifyToken { get; set; }
        public string FromNumberId { get; set; }
        public string FacebookAccountId { get; set; }
        public string CustomAutomaticReply { get; set; }
        /// <summary>
        /// The three switches are bool?, so null stays distinct from an explicit false.
        /// </summary>
        public bool? HumanAttendingEnabled { get; set; }
        public bool? NotificationStatusEnabled { get; set; }
        public bool? BotEnabled { get; set; }
        #endregion WhatsApp

        public string IdentificadorSessao { get; set; }
    }
}
