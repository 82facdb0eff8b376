/*
 * Short status of one order: the same three identifiers as OrderResponse, a status string with its
 * description, and the update time.
 */
using Consumer.Providers.Application.Models;
using System;

namespace MeldaNia.Provider.Models.Sales
{
	public class OrderStatusResponse : Response
	{
		public string Id { get; set; }

		public long Code { get; set; }

		public string ShortId { get; set; }

		public string Status { get; set; }

		public string StatusDescription { get; set; }

		public DateTime UpdatedAt { get; set; }
    
		
    }
}
