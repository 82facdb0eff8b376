namespace DeliveryIntegration.Service.Ifood.Enumerators
{
    /// <summary>
    /// The template decides how the marketplace shows the category's items.
    /// </summary>
    public enum CatalogCategoryTemplateEnum
    {
        DEFAULT,    // Categoria padrão, que apresenta os itens da categoria como necessários na composição da imagem do produto para o cardápio da loja
        PIZZA   // Categoria dedicada a Pizza. Neste caso os itens associados a categoria serão apresentados como opções a serem adicionadas ao produto, e não serão utilizados para composição da imagem
    }
}
