namespace DeliveryIntegration.Domain.Enumerators
{
    /// <summary>
    /// Restaurant is 0, so an unset actor reads as Restaurant.
    /// </summary>
    public enum OrderIntegrationActors
    {
        /// <summary>
        /// O restaurante que recebe o pedido
        /// </summary>
        Restaurant = 0,
        /// <summary>
        /// O cliente que pede o produto
        /// </summary>
        Customer = 1,
        /// <summary>
        /// A plataforma que transporta o pedido para o restaurante
        /// </summary>
        Provider = 2
    }
}
