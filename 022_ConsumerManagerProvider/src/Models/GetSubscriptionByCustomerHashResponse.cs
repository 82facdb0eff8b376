/*
 * Reply listing SubscriptionResponse items, with a TotalItems count reported separately from the
 * list.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace Consumer.Manager.Provider.Models
{
    public class GetSubscriptionByCustomerHashResponse : Response
    {
        public IEnumerable<SubscriptionResponse> Subscriptions { get; set; }
        public int TotalItems { get; set; }
    }
}
