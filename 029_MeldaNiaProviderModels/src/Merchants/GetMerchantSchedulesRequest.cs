/*
 * Form-encoded GET for a merchant's available schedule slots. It takes optional limits, a delivery
 * fee choice and a reference date and time, and the merchant id comes from the two-argument
 * constructor.
 */
using Consumer.Providers.Application.Models;
using System;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantSchedulesRequest : Request
    {
        public string MerchantId { get; set; }

        /// <summary>
        /// These three nullable ints keep "not sent" (null) apart from 0.
        /// </summary>
        public int? DaysLimit { get; set; }

        public int? DeliveryTimeMinutes { get; set; }

        public int? DeliveryFeeId { get; set; }
        
        /// <summary>
        /// Non-nullable, so if it is never set it holds DateTime.MinValue.
        /// </summary>
        public DateTime CurrentDateTime { get; set; }
        
        public bool OnlyAvailableOfCurrentDay { get; set; }

        public GetMerchantSchedulesRequest(string merchantId, string accessToken)
            : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantSchedulesRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
