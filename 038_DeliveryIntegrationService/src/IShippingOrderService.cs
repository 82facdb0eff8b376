namespace DeliveryIntegration.Service
{
    /// <summary>
    /// On-demand delivery of local orders through the logistics providers.
    /// </summary>
    public interface IShippingOrderService
    {
    }
}
