namespace DeliveryIntegration.Service.Ifood.Enumerators
{
    /// <summary>
    /// Names are uppercase so they match the status strings the marketplace uses.
    /// </summary>
    public enum CatalogCategoryStatusEnum
    {
        AVAILABLE,  // Ativo para o consumidor, ou seja, é publicado no Portal do Cliente
        UNAVAILABLE,    // Não ativo para o consumidor, ou seja, não é publicado no Portal do Cliente
        DELETED // Removido do catálogo
    }
}
