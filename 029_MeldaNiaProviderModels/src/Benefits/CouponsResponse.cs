/*
 * Holds the coupons for one merchant id as a list of Coupon, which stays null until set.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class CouponsResponse : Response
    {
        public string MerchantId { get; set; }

        public IList<Coupon> Coupons { get; set; }

        public CouponsResponse()
        {
        }
    }
}
