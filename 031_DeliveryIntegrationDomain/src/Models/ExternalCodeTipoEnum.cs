namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Kind of local record an external code points at.
    /// </summary>
    public enum ExternalCodeTipoEnum
    {
        Outros = 0,
        ProdutoDetalhe,
        ProdutoReduzido,
        Tamanho,
        TipoPreco,
        CodigoIntegracao,
        ComplementoOpcao,
        WastagePortion,
        WastageOther,
        Combo,
        Produto,
        Adicional,
        Agrupador,
        CodigoExterno,
        Padrao,
        Wizard,
        WizardOpcao
    }
}
