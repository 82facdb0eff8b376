/*
 * Schedule answer for one merchant: minimum and maximum delivery estimates, a text description,
 * and a sequence of dates that each have their own slots.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
	public class GetMerchantSchedulesResponse : Response
	{
        public string MerchantId { get; set; }

        public int EstimatedMinimumDeliveryTime { get; set; }
        
        public int EstimatedMaximumDeliveryTime { get; set; }
        
        public string EstimatedDeliveryTimeDescription { get; set; }

		/// <summary>
		/// Typed as IEnumerable, so it offers only forward enumeration, with no count or index.
		/// </summary>
		public IEnumerable<MerchantDateSchedules> AvailableDates { get; set; }
	}
}
