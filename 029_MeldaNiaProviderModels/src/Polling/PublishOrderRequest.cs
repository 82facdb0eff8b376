/*
 * JSON POST describing one order to publish: merchant, short, order, external and customer ids, a
 * status from the Sales namespace, the total and the creation time. The only constructor takes the
 * token.
 */
using Consumer.Providers.Application.Models;
using MeldaNia.Provider.Models.Sales;
using System;

namespace MeldaNia.Provider.Models.Polling
{
    public class PublishOrderRequest : Request
    {
        public string MerchantId { get; set; }

        public string ShortId { get; set; }

        public string OrderId { get; set; }

        public string ExternalId { get; set; }

        public string CustomerId { get; set; }

        public OrderStatus Status { get; set; }

        public decimal TotalAmount { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        public PublishOrderRequest(string accessToken)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);
        }
    }
}
