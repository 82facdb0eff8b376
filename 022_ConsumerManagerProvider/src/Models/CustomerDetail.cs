/*
 * Holds one customer's detail record as plain properties, with no behaviour or validation.
 */
using System;

namespace Consumer.Manager.Provider.Models
{
	public class CustomerDetail
	{
		public int CustomerId { get; set; }
		public string OpeningDeadline { get; set; }
		public string CurrentManagementSystem { get; set; }
		public string EmployeeNumber { get; set; }
		/// <summary>
		/// These flags are nullable, so an unknown answer stays null instead of reading as false.
		/// </summary>
		public bool? TableTicket { get; set; }
		public bool? DeliveryByApp { get; set; }
		public bool? DeliveryByPhone { get; set; }
		public bool? Balcony { get; set; }
		public bool? Fiscal { get; set; }
		public DateTime CreatedAt { get; set; }
		public DateTime? UpdatedAt { get; set; }
		public DateTime? DeletedAt { get; set; }
    }
}
