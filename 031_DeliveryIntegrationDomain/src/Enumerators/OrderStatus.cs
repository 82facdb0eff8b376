namespace DeliveryIntegration.Domain.Enumerators
{
    /// <summary>
    /// ReadyToPickup is 0, so it is also the default value.
    /// </summary>
    public enum OrderStatus
    {
        ReadyToPickup = 0,

        Dispatched = 1,
        
        Concluded = 2,

        Accepted = 3,
    }
}
