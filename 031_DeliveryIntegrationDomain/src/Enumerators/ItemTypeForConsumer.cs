namespace DeliveryIntegration.Domain.Enumerators
{
    /// <summary>
    /// Numbers name the kind of catalog entry; they are persisted, so keep them fixed.
    /// </summary>
    public enum ItemTypeForConsumer
    {
        /// <summary>
        /// 0 - Categoria
        /// </summary>
        Categoria = 0,
        Produto = 1,
        ProdutoDetalhe = 2,
        Tamanho = 3,
        TamanhoPergunta = 4,
        ComboItemPergunta = 5,
        ComboItemOpcao = 6,
        WizardPergunta = 7,
        WizardOpcao = 8,
        Complemento = 9
    }
}
