namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Tipo de entrega do pedido (DELIVERY.CODIGOTIPOENTREGA).
    /// </summary>
    public enum TiposEntregaPedido : short
    {
        Delivery = 1
    }
}
