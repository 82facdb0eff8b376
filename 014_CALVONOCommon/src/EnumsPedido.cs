using System.ComponentModel;

namespace CALVONO.Common
{
    /// <summary>
    /// Starts at 1; 0 is no item kind.
    /// </summary>
    public enum PedidoItemTipos
    {
        Produto = 1,
        Complemento = 2,
        Combo = 3,
        ItemCombo = 4,
        ProdutoTamanho = 5,
        ProdutoTamanhoPersonalizado = 6,
        ProdutoFracionado = 7,
        Servico = 8
    }

    /// <summary>
    /// Negative values mark counter-style orders, non-negative ones delivery and tables; keep the
    /// numbers when adding members.
    /// </summary>
    public enum PedidosTipo
    {
        [Description("Caixa")]
        Caixa = -2,

        [Description("Balcão")]
        Balcao = -1,

        [Description("Delivery")]
        Delivery = 0,

        [Description("Mesas/Comandas")]
        MesasComandas = 1
    }

    /// <summary>
    /// Order matters only as codes; the two finalized states are 1 and 2.
    /// </summary>
    public enum PedidoSituacoes
    {
        [Description("Em Aberto")]
        EmAberto = 0,

        [Description("Finalizado - Fiado")]
        FinalizadoFiado = 1,

        [Description("Finalizado - Pago")]
        FinalizadoPago = 2,

        [Description("Excluído")]
        Excluido = 3
    }

    /// <summary>
    /// Description is the caption shown for the origin and can differ from the member name, as for
    /// CardapioDigital.
    /// </summary>
    public enum PedidoOrigens
    {
        [Description("Desktop")]
        Desktop = 1,

        [Description("Comanda Mobile")]
        ComandaMobile = 2,

        [Description("Cardápio QR")]
        CardapioDigital = 3,

        [Description("Ifood")]
        Ifood = 4,

        [Description("MeldaNia - Grátis")]
        MeldaNiaGratis = 5,

        [Description("MeldaNia - App/Site")]
        MeldaNiaAppSite = 6,

        [Description("DeliveryHub")]
        DeliveryHub = 7,

        [Description("Totem")]
        Totem = 8
    }
}
