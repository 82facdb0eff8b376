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
        Servico = 8,

        // Nomes que os callers usam.
        Agrupador = 9,
        Brinde = 10,
        CobraMaior = 11,
        Combo02 = 12,
        ComboFilho = ItemCombo,
        ComboPrincipal = 14,
        ComplementoProdutoPricipal = 15,
        CompoeTamanho = ProdutoTamanhoPersonalizado,
        CompoeTamanhoFilho = ProdutoFracionado,
        Compor = 18,
        Composto = 19,
        Excecao = 20,
        Fracionado = 21,
        ItemPorKilo = 22,
        MeioDoisSaboresInicial = 23,
        Menu = 24,
        MontarPacote = 25,
        Normal = Produto,
        PEDIDOITEM_COMPLEMENTO = 27,
        PEDIDOITEM_ITEM = 28,
        PEDIDOITEM_PIZZA = 29,
        PEDIDOITEM_PIZZA_PARTE = 30,
        PEDIDOITEM_PIZZA_TIPO = 31,
        Pacote = 32,
        ParteComposicao = 33,
        Pergunta = 34,
        Personalizado = 35,
        ProdutoEntrega = Produto,
        ProdutoFracionadoPrincipal = 37,
        ProdutoFracionadoPrincipalPorTamanho = 38,
        ProdutoMesa = Produto,
        Promocao = 40,
        PromocaoMenor = 41,
        Reduzido = 42,
        Tamanho = 43,
        GiftCard = 44,
        Embalagem = 45,
        ProdutoEstoque = 46,
        // Filhos que o cardápio (QR code) põe no item e que o PedidoService grava como complementos do pai.
        QrCode = Complemento
    }

    /// <summary>
    /// Tipos (ITENSPEDIDO.CODIGOITEMPEDIDOTIPO) das partes do combo personalizado; seguem a numeração
    /// de PedidoItemTipos.
    /// </summary>
    public enum ProdutoTipoPersonalizado
    {
        ComboPersonalizadoItem = 45,
        ComboPersonalizadoComplemento = 46,
        ComboPersonalizadoDoces = 47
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
        MesasComandas = 1,

        // Nomes que os callers usam.
        Avulso = 2,
        Comanda = 3,
        Delivery_MeldaNia = 4,
        Encomenda = 5,
        Inclusao = 6,
        M = 7,
        Mesa = 8,
        Multiplos = 9,
        Normal = 10,
        P = 11,
        PEDIDO_INTERNET = 12,
        Pedido = 13,
        PedidoComanda = 14,
        TELENTREGA = 15,
        VendaBalcao = 16,
        VendaPortaria = 17,
        BALCAO = Balcao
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
        Excluido = 3,

        // Nomes que os callers usam.
        Finalizado = 4,
        Aberto = EmAberto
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
        Totem = 8,

        // Nomes que os callers usam.
        AUTOATENDIMENTO = 9,
        AppCardapio = 10,
        AutoIntegracao = 11,
        Balcao = 12,
        COM = 13,
        ComandaEletronica = 14,
        DELIVERY = 15,
        DeliveryOMSplataform = 16,
        Digital = 17,
        FidelidadeCashback = 18,
        Garcom = 19,
        InternoTotem = 20,
        Local = 21,
        Loja = 22,
        MELDANIA = 23,
        MOBILE = 24,
        Menu = 25,
        MobileWinthor = 26,
        OUTROS_DELIVERY_SERVICES = 27,
        OrderIntegration = 28,
        PDVScreenPreparos = ComandaMobile,
        Rappi = 30,
        SistemaNotificacao = 31,
        TaOnline = 32,
        TotemWinthor = 33,
        Venda = 34,
        ChaordicRestarante = 35,
        Autoatendimento = AUTOATENDIMENTO,
        DESKTOP = Desktop,
        Delivery = DELIVERY,
        IFOOD = Ifood,
        iFood = Ifood
    }
}
