/*
 * Final outcome of one dispute, matched to it by DisputeId. When the dispute was answered with an
 * alternative, SelectedDisputeAlternativeModel holds what was sent.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakeSettlementModel
    {
        [Display(Name = "Id da disputa", Description = "Id da Dispute")]
        public string DisputeId { get; set; }

        [Display(Name = "Status", Description = "Representa o resultado final da negociação relacionada a uma Dispute (disputeId).")]
        public string Status { get; set; }

        [Display(Name = "Motivo", Description = "Representa a justificativa de rejeição ou aceite de uma determinada negociação. Em casos de Disputes relacionadas à solicitação de cancelamento, o campo é obrigatório quando o status for REJECTED.")]
        public string Reason { get; set; }

        /// <summary>
        /// This is null unless set, so code handling other statuses must not assume it is present.
        /// </summary>
        [Display(Name = "Detalhes do envio", Description = "Representa os dados enviados durante a resposta de uma Dispute com status ALTERNATIVE_REPLIED. Por exemplo durante a execução do fluxo de Proposta de Reembolso." )]
        public SelectedDisputeAlternativeModel SelectedDisputeAlternativeModel { get; set; }
    }
}
