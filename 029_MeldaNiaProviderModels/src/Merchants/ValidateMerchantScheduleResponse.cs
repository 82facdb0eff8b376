/*
 * Returns the merchant id and schedule time alongside an IsValid flag.
 */
using System;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants;

public class ValidateMerchantScheduleResponse : Response
{
    public string MerchantId { get; set; }
    public DateTime ScheduleDateTime { get; set; }
    public bool IsValid { get; set; }
}
