/*
 * One payment on an order: installments, total, optional discounts and change, status, timestamps,
 * and the payment method and detail record.
 */
using System;

namespace MeldaNia.Provider.Models.Sales
{
	public class OrderPayment
	{
		public long Id { get; set; }

		public string OrderId { get; set; }

		/// <summary>
		/// Installments, discounts and change are nullable, so null means not given, unlike the
		/// non-nullable TotalAmount.
		/// </summary>
		public int? Installments { get; set; }

		public decimal TotalAmount { get; set; }

		public decimal? Discounts { get; set; }

		public decimal? ChangeFor { get; set; }
		
		public OrderPaymentStatus Status { get; set; }
        
		public DateTime CreatedAt { get; set; }
        
		public DateTime? UpdatedAt { get; set; }

		// Relacionamentos
		public PaymentMethod PaymentMethod { get; set; }

		public OrderPaymentDetails Details { get; set; }
	}
}
