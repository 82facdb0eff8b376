/*
 * One answer a dispute offers besides plain accept or reject. A reply sends its Id back, and its
 * MetadataModel carries limits such as a maximum amount.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class DisputeAlternativeModel
    {
        [Display(Name = "Id da DisputeAlternative", Description = "Id da DisputeAlternative que deve ser utilizada para responder uma determinada Dispute Por exemplo durante a execução do fluxo de Proposta de Reembolso.")]
        public string Id { get; set; }

        [Display(Name = "Tipo", Description = "Ação que pode ser executada após a finalização da negociação.")]
        public string Type { get; set; }

        [Display(Name = "Metadata", Description = "Informações adicionais" )]
        public MetadataModel MetadataModel { get; set; }
    }
}
