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
        ComboFilho = ItemCombo,
        ComboPrincipal = Combo,
        ComplementoProdutoPricipal = Complemento,
        PEDIDOITEM_COMPLEMENTO = Complemento,
        PEDIDOITEM_ITEM = Produto,
        Normal = Produto,
        ProdutoEntrega = Produto,
        ProdutoMesa = Produto,
        PEDIDOITEM_PIZZA = ProdutoTamanho,
        // O item principal da pizza de vários sabores e os sabores (o Wizard legado grava 6 e 7).
        CompoeTamanho = ProdutoTamanhoPersonalizado,
        Personalizado = ProdutoTamanhoPersonalizado,
        PEDIDOITEM_PIZZA_PARTE = ProdutoTamanhoPersonalizado,
        ProdutoFracionadoPrincipalPorTamanho = ProdutoTamanhoPersonalizado,
        Tamanho = ProdutoTamanhoPersonalizado,
        CobraMaior = ProdutoFracionado,
        CompoeTamanhoFilho = ProdutoFracionado,
        Fracionado = ProdutoFracionado,
        ItemPorKilo = ProdutoFracionado,
        PEDIDOITEM_PIZZA_TIPO = ProdutoFracionado,
        ProdutoFracionadoPrincipal = ProdutoFracionado,
        // Filhos que o cardápio (QR code) põe no item e que o PedidoService grava como complementos do pai.
        QrCode = Complemento,

        // Sem código conhecido no programa (README, "Enum members without a known code").
        Agrupador = 9,
        Brinde = 10,
        Combo02 = 12,
        Compor = 18,
        Composto = 19,
        Excecao = 20,
        MeioDoisSaboresInicial = 23,
        Menu = 24,
        MontarPacote = 25,
        Pacote = 32,
        ParteComposicao = 33,
        Pergunta = 34,
        Promocao = 40,
        PromocaoMenor = 41,
        Reduzido = 42,
        GiftCard = 44,
        Embalagem = 45,
        ProdutoEstoque = 46
    }

    /// <summary>
    /// Tipos (ITENSPEDIDO.CODIGOITEMPEDIDOTIPO) do combo personalizado e das suas partes, os códigos de
    /// PedidoItemTipos.
    /// </summary>
    public enum ProdutoTipoPersonalizado
    {
        ComboPersonalizadoItem = (int)PedidoItemTipos.Combo,
        ComboPersonalizadoComplemento = (int)PedidoItemTipos.ItemCombo,
        ComboPersonalizadoDoces = (int)PedidoItemTipos.ItemCombo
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

        // Nomes que os callers usam (o tipo sai do NUMERO: -2, -1, 0 ou o número da mesa).
        [Description("Caixa")]
        Encomenda = Caixa,
        [Description("Caixa")]
        PEDIDO_INTERNET = Caixa,
        [Description("Balcão")]
        BALCAO = Balcao,
        [Description("Balcão")]
        Multiplos = Balcao,
        [Description("Balcão")]
        VendaBalcao = Balcao,
        [Description("Delivery")]
        Delivery_MeldaNia = Delivery,
        [Description("Delivery")]
        P = Delivery,
        [Description("Delivery")]
        TELENTREGA = Delivery,
        [Description("Mesas/Comandas")]
        M = MesasComandas,
        [Description("Mesas/Comandas")]
        Mesa = MesasComandas,
        [Description("Mesas/Comandas")]
        Normal = MesasComandas,
        [Description("Mesas/Comandas")]
        Pedido = MesasComandas,
        [Description("Mesas/Comandas")]
        VendaPortaria = MesasComandas,

        // Sem código conhecido no programa (README, "Enum members without a known code").
        Avulso = 2,
        Comanda = 3,
        Inclusao = 6,
        PedidoComanda = 14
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
        [Description("Em Aberto")]
        Aberto = EmAberto,

        // Sem código conhecido no programa (README, "Enum members without a known code").
        Finalizado = 4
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
        [Description("Desktop")]
        Balcao = Desktop,
        [Description("Desktop")]
        DESKTOP = Desktop,
        [Description("Desktop")]
        Local = Desktop,
        [Description("Desktop")]
        Loja = Desktop,
        [Description("Desktop")]
        Venda = Desktop,
        [Description("Comanda Mobile")]
        COM = ComandaMobile,
        [Description("Comanda Mobile")]
        ComandaEletronica = ComandaMobile,
        [Description("Comanda Mobile")]
        Garcom = ComandaMobile,
        [Description("Comanda Mobile")]
        MOBILE = ComandaMobile,
        [Description("Comanda Mobile")]
        MobileWinthor = ComandaMobile,
        [Description("Comanda Mobile")]
        PDVScreenPreparos = ComandaMobile,
        [Description("Cardápio QR")]
        AppCardapio = CardapioDigital,
        [Description("Cardápio QR")]
        AUTOATENDIMENTO = CardapioDigital,
        [Description("Cardápio QR")]
        Autoatendimento = CardapioDigital,
        [Description("Cardápio QR")]
        Digital = CardapioDigital,
        [Description("Ifood")]
        IFOOD = Ifood,
        [Description("Ifood")]
        iFood = Ifood,
        [Description("MeldaNia - Grátis")]
        MELDANIA = MeldaNiaGratis,
        [Description("MeldaNia - Grátis")]
        Menu = MeldaNiaGratis,
        [Description("MeldaNia - App/Site")]
        TaOnline = MeldaNiaAppSite,
        [Description("DeliveryHub")]
        DELIVERY = DeliveryHub,
        [Description("DeliveryHub")]
        Delivery = DeliveryHub,
        [Description("DeliveryHub")]
        DeliveryOMSplataform = DeliveryHub,
        [Description("DeliveryHub")]
        OrderIntegration = DeliveryHub,
        [Description("Totem")]
        InternoTotem = Totem,
        [Description("Totem")]
        TotemWinthor = Totem,

        // Sem código conhecido no programa (README, "Enum members without a known code"); o script
        // do banco tem uma linha de PEDIDOORIGEM para cada um.
        AutoIntegracao = 11,
        FidelidadeCashback = 18,
        OUTROS_DELIVERY_SERVICES = 27,
        Rappi = 30,
        SistemaNotificacao = 31,
        ChaordicRestarante = 35
    }
}
