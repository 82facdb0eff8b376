/*
 * A customer's decimal rating of an order, with notes. The ids here are long, while
 * OrderResponse.Id is a string.
 */
using System;

namespace MeldaNia.Provider.Models.Sales
{
    public class OrderRating
    {
        public long Id { get; set; }

        public long OrderId { get; set; }
        
        public long CustomerId { get; set; }

        public decimal Rating { get; set; }
        
        public string Notes { get; set; }

        public DateTime CreatedAt { get; set; }
    }
}
