namespace DeliveryIntegration.Service
{
    /// <summary>
    /// Repositories of the POS catalog tables shared by the catalog services.
    /// </summary>
    public interface IBaseConsumerCatalogService
    {
    }
}
