namespace CALVONO.Common.Pdv
{
    /// <summary>
    /// ITENSPEDIDO.CODIGOITEMPEDIDOTIPO in the numbering of PedidoItemTipos: 1, 5 and 8 are the
    /// codes NFComumService invoices (8, the service item, without its children).
    /// </summary>
    public enum TipoItensPedido
    {
        PRODUTO_NORMAL = 1,
        CONSUMO = 2,
        POR_REFEICAO = 3,
        AREA = 5,
        OUTROS = 6,
        FIGURINHA_GELADEIRA = 7,
        FIGURINHA_JOGO = 8
    }
}
