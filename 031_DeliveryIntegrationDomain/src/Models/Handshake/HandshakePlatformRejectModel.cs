/*
 * Body of a rejection, carrying only the reason for turning down the proposal.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakePlatformRejectModel
    {
        [Display(Name = "Motivo", Description = "Motivo da rejeiação da proposta")]
        public string Reason { get; set; }
    }
}
