/*
 * Money value paired with its currency code. Value holds minor units as a string, so callers must
 * parse it before doing arithmetic.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class AmountModel
    {
        [Display(Name = "Moeda", Description = "Unidade monetária utilizada. Para pedidos realizados em Real o valor enviado é BRL.")]
        public string Currency { get; set; }

        [Display(Name ="Valor", Description = "Valor monetário inserido sem casas decimais baseado na currency. Por exemplo: R$ 0, 99 = 99 R$ 1, 00 = 100 R$ 13, 99 = 1399.")]

        public string Value { get; set; }
    }
}
