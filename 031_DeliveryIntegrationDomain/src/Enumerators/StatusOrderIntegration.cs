/*
 * States an integrated order passes through, from Pending (-1) and Placed (0) through preparation,
 * driver, delivery, cancellation, address-change, code-validation and correction events. Each
 * member has a Portuguese Description label. Values are not in declaration order, since 55 is
 * declared before 52 to 54, so compare and store by value. A field left at its default reads as
 * Placed, not Pending.
 */
using System.ComponentModel;

namespace DeliveryIntegration.Domain.Enumerators
{
    public enum StatusOrderIntegration
    {
        [Description("Aguardando atendimento")]
        Pending = -1,

        /// <summary>
        /// Zero is shared by the aliases Place, Received, ReceivedByServer and IntegratedOrder, so
        /// a value read back under any of those names means this state.
        /// </summary>
        [Description("Novo pedido")]
        Placed = 0,

        /// <summary>
        /// ConfirmedFromClient shares this value, 1.
        /// </summary>
        [Description("Pedido confirmado")]
        Confirmed = 1,

        [Description("Pedido em preparo")]
        InPreparation = 2,

        [Description("Pedido saiu para entrega")]
        Dispatched = 3,

        [Description("Pedido pronto para retirada")]
        ReadyToPickup = 4,

        [Description("Pedido concluído")]
        Concluded = 5,

        /// <summary>
        /// CancellationRequested (6) and Cancelled (7) are separate from the consumer cancellation
        /// states 30 to 32 and the delivery cancellation states 36 to 38.
        /// </summary>
        [Description("Cancelamento solicitado")]
        CancellationRequested = 6,

        [Description("Pedido cancelado")]
        Cancelled = 7,

        [Description("Pedido resolvido")]
        Resolved = 8,

        /// <summary>
        /// Values 9 to 16 are the driver states, from availability to arrival at the destination.
        /// GoingToOrigin is 12 and AssignDriver is 13, so a greater value here need not mean a
        /// later step.
        /// </summary>
        [Description("Disponível para solicitar entregador")]
        RequestDriverAvailability = 9,

        [Description("Entregador solicitado")]
        RequestDriver = 10,

        [Description("Sucesso na solicitação de entregador")]
        RequestDriverSuccess = 11,

        [Description("Ida a loja iniciada")]
        GoingToOrigin = 12,

        [Description("Entregador selecionado")]
        AssignDriver = 13,

        [Description("Entregador chegou na Loja")]
        ArrivedAtOrigin = 14,

        [Description("Pedido coletado pelo entregador")]
        Collected = 15,

        [Description("Entregador chegou no cliente")]
        ArrivedAtDestination = 16,

        /// <summary>
        /// 17 and 18 form a request-and-response pair, and DisputePosponed is an alias of 17.
        /// </summary>
        [Description("Evento de negociação")]
        HandshakeRequested = 17,

        [Description("Resposta ao evento de negociação")]
        HandshakeResponse = 18,

        /// <summary>
        /// 19 to 25 cover the driver returning to the pickup origin and the customer changing the
        /// delivery address, including partner approval or denial.
        /// </summary>
        [Description("Entregador está retornando ao local de origem(coleta) do pedido")]
        DeliveryReturningToOrigin = 19,

        [Description("Entregador já retornou ao local de origem(coleta) do pedido")]
        DeliveryReturnedToOrigin = 20,

        [Description("Cliente solicitou alteração do endereço de entrega do pedido")]
        DeliveryAddressChangeRequested = 21,

        [Description("Cliente confirmou o endereço de entrega")]
        DeliveryAddressChangeUserConfirmed = 22,

        [Description("A alteração do endereço de entrega foi aprovada pelo parceiro")]
        DeliveryAddressChangeAccepted = 23,

        [Description("A alteração do endereço de entrega foi negada pelo parceiro")]
        DeliveryAddressChangeDenied = 24,

        [Description("Entregador já retornou ao local de origem e aguarda código de confirmação da devolução do pedido")]
        DeliveryReturnCodeRequested = 25,

        /// <summary>
        /// 26 and 27 mark waiting for, or failing to get, a response event rather than an order
        /// step.
        /// </summary>
        [Description("Aguardando retorno do evento")]
        AwaitingEventResponse = 26,

        [Description("Não foi possível obter evento de resposta")]
        UnableToGetEventResponse = 27,

        [Description("Pedido teve preparo iniciado")]
        PreparationStarted = 28,

        [Description("Falha na solicitação de cancelamento")]
        CancellationRequestFailed = 29,

        /// <summary>
        /// Consumer-initiated cancellation, kept separate from CancellationRequested (6) and
        /// Cancelled (7).
        /// </summary>
        [Description("Cancelamento solicitado pelo consumidor")]
        ConsumerCancellationRequested = 30,

        [Description("Cancelamento solicitado pelo consumidor foi aceito")]
        ConsumerCancellationAccepted = 31,

        [Description("Cancelamento solicitado pelo consumidor foi negado")]
        ConsumerCancellationDenied = 32,

        /// <summary>
        /// 33 to 35 concern preparation time: a recommended start, a time requested by the
        /// consumer, and a change to it.
        /// </summary>
        [Description("Tempo de preparo recomendado iniciado")]
        RecommendedPreparationStart = 33,

        [Description("Tempo de preparo solicitado pelo consumidor")]
        ConsumerPreparationTimeRequested = 34,

        [Description("Alteração do tempo de preparo")]
        ChangePreparationTime = 35,

        /// <summary>
        /// 36 to 44 cover delivery cancellation requests, drop and pickup code requests and
        /// validations, and delivery group assignment and dismissal.
        /// </summary>
        [Description("Cancelamento de entrega solicitado")]
        DeliveryCancellationRequested = 36,

        [Description("Cancelamento de entrega solicitado foi aceito")]
        DeliveryCancellationRequestAccepted = 37,

        [Description("Cancelamento de entrega solicitado foi rejeitado")]
        DeliveryCancellationRequestRejected = 38,

        [Description("Código de entrega solicitado")]
        DeliveryDropCodeRequested = 39,

        [Description("Validação do código de entrega com sucesso")]
        DeliveryDropCodeValidationSuccess = 40,

        [Description("Código de retirada solicitado")]
        DeliveryPickupCodeRequested = 41,

        [Description("Validação do código de retirada com sucesso")]
        DeliveryPickupCodeValidationSuccess = 42,

        [Description("Grupo de entrega atribuído")]
        DeliveryGroupAssigned = 43,

        [Description("Grupo de entrega dispensado")]
        DeliveryGroupDismissed = 44,

        [Description("Retornar para a loja")]
        ReturnToStore = 45,

        /// <summary>
        /// 46 to 50 form the correction flow: the patched order, a request, its cancellation, its
        /// commit, and a failed commit.
        /// </summary>
        [Description("Pedido corrigido")]
        OrderPatched = 46,

        [Description("Solicitação de correção")]
        PatchRequested = 47,

        [Description("Solicitação de correção cancelada")]
        PatchRequestCancelled = 48,

        [Description("Correção confirmada")]
        PatchCommitted = 49,

        [Description("Falha na confirmação da correção")]
        PatchCommittedFailed = 50,

        [Description("Falha na solicitação de entregador")]
        RequestDriverFailed = 51,

        /// <summary>
        /// Numbered 55 although it is declared before 52, 53 and 54, which fill the gap; the next
        /// unused value is 56.
        /// </summary>
        [Description("Solicitação de detalhes do pedido (API Parceiro)")]
        OrderDetailsRequested = 55,

        [Description("Confirmação de recebimento do pagamento em dinheiro (99 Food)")]
        ConfirmCashCollection = 52,

        /// <summary>
        /// Catch-all for events that have no specific member.
        /// </summary>
        [Description("Outros (Não mapeados ainda 99 Food)")]
        Other = 53,

        /// <summary>
        /// With 54 in place, the values run from 0 to 55 with no gaps.
        /// </summary>
        [Description("Pedido na área de retirada")]
        PickUpAreaPlaced = 54,
        /// <summary>
        /// Names the POS services use; each repeats its member's description, since ToString of
        /// a shared value may return either name.
        /// </summary>
        [Description("Aguardando atendimento")]
        WaitingReception = Pending,
        [Description("Novo pedido")]
        Place = Placed,
        [Description("Novo pedido")]
        Received = Placed,
        [Description("Novo pedido")]
        ReceivedByServer = Placed,
        [Description("Novo pedido")]
        IntegratedOrder = Placed,
        [Description("Pedido confirmado")]
        ConfirmedFromClient = Confirmed,
        [Description("Pedido cancelado")]
        OrderCanceled = Cancelled,
        [Description("Evento de negociação")]
        DisputePosponed = HandshakeRequested
    }
}
