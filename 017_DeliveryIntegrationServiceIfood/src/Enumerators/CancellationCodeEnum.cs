using System.ComponentModel;

namespace DeliveryIntegration.Service.Ifood.Enumerators
{
    /// <summary>
    /// Cancellation reasons sent to the marketplace; the numbers are the codes it expects, so they
    /// must not be renumbered. 510 is not defined.
    /// </summary>
    public enum CancellationCodeEnum
    {
        /// <summary>
        /// Problema técnico que impossibilita a confirmação do pedido, como indisponibilidade do sistema ou erro operacional.
        /// </summary>
        [Description("PROBLEMAS DE SISTEMA")]
        ProblemasDeSistema = 501,

        /// <summary>
        /// A plataforma enviou o mesmo pedido mais de uma vez.
        /// </summary>
        [Description("PEDIDO EM DUPLICIDADE")]
        PedidoEmDuplicidade = 502,

        /// <summary>
        /// O restaurante ficou sem um ou mais itens do pedido durante a operação. Esse código não pode ser utilizado caso o pedido esteja em processo de saída para envio.
        /// </summary>
        [Description("ITEM INDISPONÍVEL")]
        ItemIndisponivel = 503,

        /// <summary>
        /// O restaurante ficou sem mais entregadores, e por conta disso, não aceita mais novos pedidos para entrega.
        /// </summary>
        [Description("RESTAURANTE SEM MOTOBOY")]
        RestauranteSemMotoboy = 504,

        /// <summary>
        /// O pedido foi enviado com preços e itens que não são mais válidos. A janela de confirmação pode estar muito alta ou a configuração incorreta ou ainda a latência da integração está acima do normal.
        /// </summary>
        [Description("CARDÁPIO DESATUALIZADO")]
        CardapioDesatualizado = 505,

        /// <summary>
        /// O restaurante não atende ao cliente no endereço do pedido.
        /// </summary>
        [Description("PEDIDO FORA DA ÁREA DE ENTREGA")]
        PedidoForaDaAreaDeEntrega = 506,

        /// <summary>
        /// O cliente realizou uma chamada sem a intenção de consumo, ou edição de cardápio por departamento que não sejam os corretos.
        /// No caso da edição de cardápio é importante lembrar que somente equipes que tenham essa função no seu time devem efetivamente
        /// editar o cardápio da loja dentro do GESTOR. Qualquer edição que seja feita por outras equipes, impactará negativamente a sua loja,
        /// por isso não é aconselhado que estagiários ou outras equipes façam edições de explorem o sistema.
        /// </summary>
        [Description("CLIENTE GOLPISTA / TROTE")]
        ClienteGolpistaTrote = 507,

        /// <summary>
        /// A confirmação de envio do pedido ultrapassou o limite de tempo máximo, que pode ser de até 4 minutos. O IFood recomenda um valor de 2 minutos.
        /// </summary>
        [Description("FORA DO HORÁRIO DO DELIVERY")]
        ForaDoHorarioDoDelivery = 508,

        /// <summary>
        /// O restaurante precisa cancelar o pedido por suas próprias dificuldades internas.
        /// Alguns exemplos deste código são: perda de entregador, falta de insumo, falta de equipe e entregador, equipamento com defeito, falta de embalagem entre outros.
        /// </summary>
        [Description("DIFICULDADES INTERNAS DO RESTAURANTE")]
        DificuldadesInternasDoRestaurante = 509,

        /// <summary>
        /// Indica área insegura para envio do pedido.
        /// </summary>
        [Description("ÁREA DE RISCO")]
        AreaDeRisco = 511,

        /// <summary>
        /// O restaurante está tendo problemas operacionais que vão impactar o preparo do pedido e/ou entrega ao cliente, podendo ser agendado novamente.
        /// Com isso, ele consegue minimizar o problema como um todo na contabilização dos critérios que possam gerar penalizações à sua loja (Taxa de Aceitação, minutos indisponível e cancelamentos por problemas internos).
        /// </summary>
        [Description("RESTAURANTE ABRIRÁ MAIS TARDE")]
        RestauranteAbriraMaisTarde = 512,

        /// <summary>
        /// O restaurante está encerrando com antecedência suas entregas por problemas operacionais.
        /// Com isso, ele consegue minimizar o problema como um todo na contabilização dos critérios que possam gerar penalizações à sua loja (Taxa de Aceitação, minutos indisponível e cancelamentos por problemas internos)
        /// </summary>
        [Description("RESTAURANTE FECHOU MAIS CEDO")]
        RestauranteFechouMaisCedo = 513

    }
}
