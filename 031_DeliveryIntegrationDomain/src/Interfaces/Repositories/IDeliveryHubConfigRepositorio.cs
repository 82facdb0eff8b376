/*
 * DELIVERYHUBCONFIG repository that finds one row by short provider id and a parameter string,
 * with an optional sub-provider id.
 */
using System;
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IDeliveryHubConfigRepositorio : IBaseRepositorio<DELIVERYHUBCONFIG>
    {
        DELIVERYHUBCONFIG SelectByProvider(Int16 providerId, string parameter, Int16? subProviderId = null);
    }
}
