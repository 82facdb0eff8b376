/*
 * Amount sent in a counterproposal, with the value kept as text next to its currency code.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakePlatformAlternativeAmountModel
    {
        [Display(Name = "Valor", Description = "Contém o valor e a unidade monetária.")]
        public string Value { get; set; }

        [Display(Name = "Moeda", Description = "Unidade monetária utilizada. Para pedidos feitos em Real o valor enviado é BRL.")]
        public string Currency { get; set; }

    }
}
