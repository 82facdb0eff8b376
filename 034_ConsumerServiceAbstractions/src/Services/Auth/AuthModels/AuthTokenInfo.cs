/*
 * Holds the claims read from an auth token: customer, user, version, database and merchant data,
 * and the role list. The two int fields are nullable and so are null when absent.
 */
using System.Collections.Generic;
namespace Consumer.ServiceAbstractions.Services.Auth.AuthModels
{
    public class AuthTokenInfo
    {
        public int? SubscriptionCustomerId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string ConsumerVersion { get; set; }
        public int? ConnectDbId { get; set; }
        public string MerchantId { get; set; }
        public string MerchantCode { get; set; }
        public string MerchantName { get; set; }
        public string MerchantUrl { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until it is assigned.
        /// </summary>
        public List<string> Roles { get; set; }
    }
}
