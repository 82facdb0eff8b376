/*
 * Delivery settings returned as a response: a tracking flag, area rules, service options, timing
 * and a list of fees. It has the same five properties and types as MerchantDeliveryConfiguration.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
	public class GetMerchantDeliveryResponse : Response
	{
		public bool DeliverymanTrackingEnabled { get; set; }

		public MerchantDeliveryAreaConfiguration DeliveryArea { get; set; }

		public MerchantDeliveryOptionsConfiguration DeliveryOptions { get; set; }

		public MerchantDeliveryTimmingConfiguration DeliveryTimming { get; set; }

		/// <summary>
		/// Null unless filled, since no constructor creates the list.
		/// </summary>
		public IList<MerchantDeliveryFeeConfiguration> DeliveryFees { get; set; }
	}
}
