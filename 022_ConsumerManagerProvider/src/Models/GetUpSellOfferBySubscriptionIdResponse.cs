/*
 * Reuses GetUpSellOfferResponse unchanged as the reply for the lookup by subscription.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetUpSellOfferBySubscriptionIdResponse : GetUpSellOfferResponse
    {
    }
}
