/*
 * Record of one onboarding entry: its id, insertion and creation times, provider and merchant ids,
 * an optional error code and message, and a nullable OpenCheckPass flag.
 */
using System;

namespace DeliveryIntegration.Service.Didi.Models.Onboard
{
    public class OnboardInfo
    {
        public string ID { get; set; }

        public DateTime InsertedAt { get; set; }

        public DateTime CreatedAt { get; set; }

        public int ProviderID { get; set; }

        public string MerchantID { get; set; }

        public int? ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public bool? OpenCheckPass { get; set; }
    }
}
