namespace CALVONO.Consumer.Data.Entities
{
    /// <summary>
    /// Códigos da tabela ITEMPEDIDOTIPO (ITENSPEDIDO.CODIGOITEMPEDIDOTIPO).
    /// </summary>
    public enum ITENSPEDIDOTIPO
    {
        ITEM = 1,
        ITEMFRACIONADO = 2,
        SABOR = 3,
        COMPLEMENTOITEMFRACIONADO = 4,
        ADICIONAL = 5,
        ADICIONALFRACIONADO = 6,
        COMPLEMENTOZERO = 7
    }
}
