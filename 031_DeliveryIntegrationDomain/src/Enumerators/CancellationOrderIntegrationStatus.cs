/*
 * Cancellation states for an integrated order, numbered 1 to 8, each with a Portuguese Description
 * label. No member is zero, so an unset field of this type holds 0 and matches none of them.
 */
using System.ComponentModel;

namespace DeliveryIntegration.Domain.Enumerators
{
    public enum CancellationOrderIntegrationStatus
    {
        [Description("Cancelamento socilitado")]
        CancellationRequested = 1,
        [Description("Cancelamento aceito")]
        CancellationAccepted = 2,
        [Description("Cancelamento rejeitado")]
        CancellationRejected = 3,
        [Description("Solicitação de renegociação")]
        CancellationAlternativeReplied = 4,
        [Description("Cancelmento expirou")]
        CancellationExpired = 5,
        [Description("Falha no processo de cancelamento")]
        CancellationFailed = 6,
        [Description("Cancelamento efetuado")]
        Cancelled = 7,
        [Description("Negociação solicitada")]
        HandshakeRequested = 8,
    }
}
