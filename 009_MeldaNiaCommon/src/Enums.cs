/*
 * Declares the shared enumerations for menu display, menu status and kind, ordering mode,
 * authentication scheme, online payment provider, order status, delivery type and app publication
 * state. Most members carry a Description attribute with display text. The order status and
 * delivery type members also carry LocalizedEnum, whose Description looks up a resource key on
 * EnumResource. Explicit numbers fix each member's integer, and several order status names share
 * one value as aliases.
 */
namespace MeldaNia.Common
{
    using MeldaNia.Resources.Enum;
    using System.ComponentModel;

    /// <summary>
    /// Numbering starts at 1, so default(ModoVisualizacao), which is 0, matches no named member.
    /// </summary>
    public enum ModoVisualizacao
    {
        Compacto = 1,
        Detalhado = 2,
        ComGaleria = 3,
        Cardapio = 4
    }
    /// <summary>
    /// Fechado is 0, so an uninitialized StatusCardapioEnum field reads as Fechado.
    /// </summary>
    public enum StatusCardapioEnum
    {
        Fechado = 0,
        Aberto = 1,
        Offline = 2
    }
    public enum TipoCardapio
    {
        /// <summary>
        /// Default and Restaurante carry the same description text, so the description alone does
        /// not tell these two members apart.
        /// </summary>
        [Description("Restaurantes")]
        Default = 0,
        [Description("Restaurantes")]
        Restaurante = 1,
        [Description("Pra retirar")]
        Retirada = 2,
        [Description("Pedir no Whats")]
        WhatsApp = 3,
        [Description("Outros")]
        Outros = 4,
        [Description("")]
        Cidade = 5,
        [Description("")]
        Segmento = 6
    }
    public enum ModoPedido
    {
        Desativado = 0,
        WhatsApp = 1,
        SiteOuApp = 2
    }
    /// <summary>
    /// Default is 0, so an unset value of this type means the scheme described as Padrao.
    /// </summary>
    public enum EsquemaAutenticacao
    {
        [Description("Padrao")]
        Default = 0,
        [Description("Completo")]
        Completo = 1,
        [Description("Convidado")]
        Convidado = 2
    }
    /// <summary>
    /// Descriptions hold lowercase single-word identifiers, and numbering starts at 1, so 0 names
    /// no provider.
    /// </summary>
    public enum MeioPagamentoOnline
    {
        [Description("cielo")]
        Cielo = 1,
        [Description("pagseguro")]
        PagSeguro = 2,
        [Description("paymenthub")]
        PaymentHub = 3
    }

    /// <summary>
    /// Values 1 to 9 each have their own name and attributes. Each LocalizedEnum key embeds the
    /// member's number and name; for example, 4 uses MdPedidoStatus_4_Confirmado, which resolves
    /// through EnumResource when that property exists.
    /// </summary>
    public enum MdPedidoStatusEnum
    {
        [Description("Não efetuado")]
        [LocalizedEnum("MdPedidoStatus_1_NaoEfetuado", ResourceType = typeof(EnumResource))]
        NaoEfetuado = 1,
        [Description("Efetuado WhatsApp")]
        [LocalizedEnum("MdPedidoStatus_2_EfetuadoWhatsApp", ResourceType = typeof(EnumResource))]
        EfetuadoWhatsApp = 2,
        [Description("Efetuado Site/App")]
        [LocalizedEnum("MdPedidoStatus_3_EfetuadoSiteOuApp", ResourceType = typeof(EnumResource))]
        EfetuadoSiteOuApp = 3,
        [Description("Confirmado")]
        [LocalizedEnum("MdPedidoStatus_4_Confirmado", ResourceType = typeof(EnumResource))]
        Confirmado = 4,
        [Description("Produzido")]
        [LocalizedEnum("MdPedidoStatus_5_Produzido", ResourceType = typeof(EnumResource))]
        Produzido = 5,
        [Description("Despachado")]
        [LocalizedEnum("MdPedidoStatus_6_Despachado", ResourceType = typeof(EnumResource))]
        Despachado = 6,
        [Description("Entregue")]
        [LocalizedEnum("MdPedidoStatus_7_Entregue", ResourceType = typeof(EnumResource))]
        Entregue = 7,
        [Description("Cancelado")]
        [LocalizedEnum("MdPedidoStatus_8_Cancelado", ResourceType = typeof(EnumResource))]
        Cancelado = 8,
        [Description("Expirado")]
        [LocalizedEnum("MdPedidoStatus_9_Expirado", ResourceType = typeof(EnumResource))]
        Expirado = 9,

        // Outros nomes que os serviços usam; cada um repete os atributos do status de mesmo valor, pois
        // ToString() de um valor repetido pode devolver qualquer um dos nomes.
        [Description("Efetuado Site/App")]
        [LocalizedEnum("MdPedidoStatus_3_EfetuadoSiteOuApp", ResourceType = typeof(EnumResource))]
        AguardandoAceiteRecusa = EfetuadoSiteOuApp,
        /// <summary>
        /// Aceito equals 4, so parsing "Aceito" yields the same value as Confirmado, and the
        /// integer 4 alone cannot show which name was used.
        /// </summary>
        [Description("Confirmado")]
        [LocalizedEnum("MdPedidoStatus_4_Confirmado", ResourceType = typeof(EnumResource))]
        Aceito = Confirmado,
        [Description("Produzido")]
        [LocalizedEnum("MdPedidoStatus_5_Produzido", ResourceType = typeof(EnumResource))]
        StatusPedido_Finalizado = Produzido,
        [Description("Despachado")]
        [LocalizedEnum("MdPedidoStatus_6_Despachado", ResourceType = typeof(EnumResource))]
        StatusPedido_SaiuParaEntrega = Despachado,
        [Description("Cancelado")]
        [LocalizedEnum("MdPedidoStatus_8_Cancelado", ResourceType = typeof(EnumResource))]
        StatusPedido_Cancelado = Cancelado,
        /// <summary>
        /// StatusPedido_Cancelado and RejeitadoCancelado both equal 8, which gives Cancelado three
        /// names in all.
        /// </summary>
        [Description("Cancelado")]
        [LocalizedEnum("MdPedidoStatus_8_Cancelado", ResourceType = typeof(EnumResource))]
        RejeitadoCancelado = Cancelado
    }
    /// <summary>
    /// Delivery types are numbered 1 to 3. The first member's name contains the character ç, so
    /// text parsed into this enum must use that exact character.
    /// </summary>
    public enum MdTipoEntregaEnum
    {
        [Description("Entregar no endereço")]
        [LocalizedEnum("MdTipoEntrega_1_EntregaEndereco", ResourceType = typeof(EnumResource))]
        EntregarEndereço = 1,
        [Description("Retirar no estabelecimento")]
        [LocalizedEnum("MdTipoEntrega_2_RetirarEstabelecimento", ResourceType = typeof(EnumResource))]
        RetirarEstabelecimento = 2,
        [Description("Consumir no estabelecimento")]
        [LocalizedEnum("MdTipoEntrega_3_ConsumirEstabelecimento", ResourceType = typeof(EnumResource))]
        ConsumirEstabelecimento = 3
    }

    /// <summary>
    /// Publication progress as the client sees it, numbered 1 to 5, is kept in a separate enum from
    /// the store-side status below, which has its own numbering.
    /// </summary>
    public enum StatusAppPublicacaoParaCliente
    {
        [Description("Aguardando dados")]
        AguardandoDadosCliente = 1,
        [Description("Dados enviados")]
        DadosEnviados = 2,
        [Description("App em desenvolvimento")]
        EmDesenvolvimento = 3,
        [Description("App aguardando aprovação")]
        AguardandoAprovacaoStores = 4,
        [Description("App publicado/aprovado")]
        Publicado = 5
    }

    /// <summary>
    /// Store review states are numbered 1 to 6, so 0 matches no member.
    /// </summary>
    public enum StatusAppPublicacaoGoogleAppleStore
    {
        [Description("Não iniciado")]
        NaoIniciado = 1,
        [Description("Em análise")]
        EmAnalise = 2,
        [Description("Reprovado")]
        Reprovado = 3,
        /// <summary>
        /// The member is named Publicado, but its description reads Aprovado, so the displayed text
        /// and the code name differ here.
        /// </summary>
        [Description("Aprovado")]
        Publicado = 4,
        [Description("Pendente")]
        Pendente = 5,
        [Description("Cancelado")]
        Cancelado = 6
    }
}
