/*
 * Authenticated JSON POST that sends a merchant id and a schedule time, with an optional delivery
 * time, an optional fee id and an only-available flag.
 */
using System;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants;

public class ValidateMerchantScheduleRequest : Request
{
    public ValidateMerchantScheduleRequest(string merchantId, string accessToken) : this(accessToken)
    {
        MerchantId = merchantId;
    }

    public ValidateMerchantScheduleRequest(string accessToken)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.POST;
        AddBearerAuthentication(accessToken);
    }

    public string MerchantId { get; set; }

    public int? DeliveryTimeMinutes { get; set; }
    public int? DeliveryFeeId { get; set; }
    /// <summary>
    /// Non-nullable, so it stays at DateTime.MinValue when not assigned.
    /// </summary>
    public DateTime ScheduleDateTime { get; set; }
    public bool OnlyAvailableSchedules { get; set; }
}
