/*
 * Order summary listed in SendPollingMerchantResponse.Orders. It holds ids, the owning merchant
 * and customer, a PollingOrderStatus, the total amount and timestamps; PublishOrderRequest uses
 * the Sales OrderStatus instead.
 */
using System;

namespace MeldaNia.Provider.Models.Polling
{
    public class PollingOrder
    {
        public string Id { get; set; }

        public string ExternalId { get; set; }

        public string MerchantId { get; set; }

        public string CustomerId { get; set; }

        public PollingOrderStatus Status { get; set; }
        
        public decimal TotalAmount { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
    }
}
