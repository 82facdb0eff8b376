namespace CALVONO.Consumer.Data.Entities
{
    /// <summary>
    /// Os nomes que o PedidoService antigo dá aos códigos de ITENSPEDIDO.CODIGOITEMPEDIDOTIPO (PedidoItemTipos):
    /// o combo com quantidade zero e os seus itens, o sabor inteiro, a pizza de vários sabores e as suas partes.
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
