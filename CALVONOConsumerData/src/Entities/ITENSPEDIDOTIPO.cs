namespace CALVONO.Consumer.Data.Entities
{
    /// <summary>
    /// Códigos da tabela ITEMPEDIDOTIPO (ITENSPEDIDO.CODIGOITEMPEDIDOTIPO), os mesmos de PedidoItemTipos
    /// (Produto, Complemento, Combo, ItemCombo, ProdutoTamanho, ProdutoTamanhoPersonalizado, ProdutoFracionado).
    /// </summary>
    public enum ITENSPEDIDOTIPO
    {
        ITEM = 1,
        ADICIONAL = 2,
        ADICIONALFRACIONADO = 3,
        ITEMFRACIONADO = 4,
        SABOR = 5,
        COMPLEMENTOZERO = 6,
        COMPLEMENTOITEMFRACIONADO = 7
    }
}
