/*
 * Response shape for a customer's server record: host name, database path, two IP addresses and
 * the record's timestamps.
 */
using Consumer.Providers.Application.Models;
using System;

namespace Consumer.Manager.Provider.Models
{
	public class CustomerInfoServerResponse : Response
	{
		public int Id { get; set; }
		public int CustomerId { get; set; }
		public string ActivationId { get; set; }
		public string Hostname { get; set; }
		public string PathDatabase { get; set; }
		public string IpEthernet { get; set; }
		public string IpWireless { get; set; }
		public DateTime CreatedAt { get; set; }
		public DateTime? UpdatedAt { get; set; }
		public DateTime? DeletedAt { get; set; }

		/// <summary>
		/// Success and Message are declared here, next to the server fields, so the same reply also
		/// reports its outcome.
		/// </summary>
		public bool Success { get; set; }
		public string Message { get; set; }
	}
}
