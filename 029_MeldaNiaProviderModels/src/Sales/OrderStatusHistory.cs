/*
 * One entry in an order's status history: the status as a string, a type and description, and the
 * time.
 */
using System;

namespace MeldaNia.Provider.Models.Sales
{
    public class OrderStatusHistory
    {
        public long Id { get; set; }

        public string Status { get; set; }
        
        public string HistoryType { get; set; }
        
        public string HistoryDescription { get; set; }
        
        public DateTime UpdatedAt { get; set; }
    }
}
