namespace CALVONO.Consumer.Data.Entities
{
    /// <summary>
    /// Tipos de resposta das perguntas do wizard de produtos.
    /// </summary>
    public enum WizardTiposRespostas
    {
        Normal = 0,
        MultiplosItens = 1,
        ProdutoPrincipal = 2,
        ProdutoComplemento = 3,
        Complemento = 4,
        Preferencia = 5,
        ItemComExtra = 6,
        TamanhoUnico = 7,
        OpcaoExtra = 8,
        TipoNenhum = 9,
        TipoProduto = 10,
        TipoTamanho = 11,
        TipoTexto = 12,
        PDV_WIZARD_TIPORESPOSTA_PRODUTO = 13,
        PDV_WIZARD_TIPORESPOSTA_COMPLEMENTO = 14,
        PDV_WIZARD_TIPORESPOSTA_OBSERVACAO = 15
    }
}
