/*
 * Alternative picked when answering a dispute, matched by Id to a DisputeAlternativeModel the
 * dispute offered, with its metadata holding what was sent.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class SelectedDisputeAlternativeModel
    {
        [Display(Name ="Id", Description ="Id da DisputeAlternative selecionada da Dispute com opções de contraproposta.")]
        public string Id { get; set; }

        [Display(Name = "Id da disputa", Description = "Tipo da DisputeAlternative selecionada durante a resposta da Dispute.")]
        public string Type { get; set; }

        /// <summary>
        /// Shares MetadataModel with the dispute side, so the offered amount and the sent amount
        /// use the same AmountModel shape.
        /// </summary>
        [Display(Name = "Valor monetário enviado na contraproposta", Description = "Valor monetário enviado na contraproposta. Por exemplo durante a execução do fluxo de Proposta de Reembolso, quando o parceiro envia um valor monetário de até 80%do valor do pedido para evitar o cancelamento.")]
        public MetadataModel MetadataModel { get; set; }
    }
}
