/*
 * Holds a menu's third-party integration settings: tracking and site-verification IDs, custom head
 * and body content, and WhatsApp direct-mode credentials whose expiry date the two helper methods
 * check.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MeldaNia.Dto
{
    public class MdCardapioIntegracaoDto
    {

        #region Google Analytics & Google Tag Manager
        public string GoogleTagManagerId { get; set; }
        public string GoogleAnalyticsId { get; set; }
        #endregion

        #region Maps
        public string GoogleMapsApiKey { get; set; }
        #endregion

        public string GoogleSiteVerification { get; set; }
        public string FacebookPixelId { get; set; }
        public string FacebookTokenCAPI { get; set; }
        public string ConteudoGenericoHead { get; set; }
        public string ConteudoGenericoBody { get; set; }

        #region Direct Mode (MD_WHATSAPP_INTEGRACAO)
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string AccessToken { get; set; }
        public string WebhookVerifyToken { get; set; }
        public string FromNumberId { get; set; }
        public string FacebookAccountId { get; set; }
        public string CustomAutomaticReply { get; set; }
        public bool? HumanAttendingEnabled { get; set; }
        public bool? NotificationStatusEnabled { get; set; }
        public bool? BotEnabled { get; set; }
        public DateTime UpdatedAt { get; set; }
        public DateTime? ExpiresAt { get; set; }
        #endregion

        /// <summary>
        /// Returns true when the expiry falls on or before local now plus days, so an already
        /// expired token also counts. For example, with days = 7 and ExpiresAt three days ahead, it
        /// returns true. A missing expiry date yields false.
        /// </summary>
        public bool IsTokenExpiring(int days)
        {
            if (!ExpiresAt.HasValue) return false;
            return ExpiresAt.Value <= DateTime.Now.AddDays(days);
        }

        /// <summary>
        /// Only an expiry strictly earlier than local now counts as expired, and a missing expiry
        /// date never does.
        /// </summary>
        public bool IsTokenExpired()
        {
            return ExpiresAt.HasValue && ExpiresAt.Value < DateTime.Now;
        }

    }
}
