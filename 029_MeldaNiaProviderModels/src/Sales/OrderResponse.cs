/*
 * Full order record: identifiers, status, price breakdown, delivery and coupon data, and
 * timestamps. It nests the customer, delivery address, items, payments, status history and rating.
 */
using Consumer.Providers.Application.Models;
using System;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Sales
{
    public class OrderResponse : Response
    {
        /// <summary>
        /// Three identifiers coexist: a string Id, a numeric Code and a ShortId.
        /// </summary>
        public string Id { get; set; }

        public long Code { get; set; }
        
        public string ShortId { get; set; }
        
        public string MerchantId { get; set; }
        
        public long MerchantCode { get; set; }
        
        /// <summary>
        /// Nullable, so an order can come back without a customer or address id.
        /// </summary>
        public long? CustomerId { get; set; }
        
        public long? CustomerAddressId { get; set; }
        
        public int? FirebirdId { get; set; }
        
        public Guid? AnonymousId { get; set; }
        
        public OrderStatus Status { get; set; }
        
        /// <summary>
        /// Every money field here is nullable; treat null as absent rather than assuming 0 when
        /// adding amounts together.
        /// </summary>
        public decimal? ItemsPrice { get; set; }

        public decimal? DeliveryFee { get; set; }

        public decimal? CouponDiscount { get; set; }

        public decimal? ChangeFor { get; set; }

        public decimal? TotalAmount { get; set; }

        public int? DeliveryFeeId { get; set; }
        
        public int? FirebirdDeliveryFeeId { get; set; }
        
        /// <summary>
        /// Nullable enum, so null means no delivery type was set.
        /// </summary>
        public DeliveryType? DeliveryType { get; set; }
        
        public long? CouponId { get; set; }
        
        public string InvoiceCustomerDocument { get; set; }
        
        /// <summary>
        /// Non-nullable, so an unset value reads as false.
        /// </summary>
        public bool IsPaid { get; set; }
        
        public string Notes { get; set; }
    
        public string IpAddress { get; set; }
        
        public string OfflinePaymentMethod { get; set; }
        
        public DateTime? ScheduledFor { get; set; }
        
        public DateTime? PlacedAt { get; set; }
        
        public DateTime? EstimatedDeliveryAt { get; set; }
        
        public DateTime CreatedAt { get; set; }
        
        public DateTime? UpdatedAt { get; set; }
        
        public DateTime? DeletedAt { get; set; }
        
        public Customer Customer { get; set; }

        public DeliveryAddress DeliveryAddress { get; set; }

        /// <summary>
        /// These collections are plain IEnumerable and stay null unless filled, so check them
        /// before iterating.
        /// </summary>
        public IEnumerable<OrderItem> Items { get; set; }

        public IEnumerable<OrderPayment> Payments { get; set; }

        public IEnumerable<OrderStatusHistory> StatusHistory { get; set; }
        
        public OrderRating Rating { get; set; }
    }
}
