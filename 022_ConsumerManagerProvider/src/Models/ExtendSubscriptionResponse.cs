/*
 * Reply to a subscription extension: the customer id, the newly generated subscription id with its
 * hash and expiry, and an outcome flag and message.
 */
using System;
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class ExtendSubscriptionResponse : Response
    {
        public string EmailHash { get; set; }
        public int CustomerId { get; set; }
        public int GeneratedSubscriptionId { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string GeneratedSubscriptionIdHash { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
