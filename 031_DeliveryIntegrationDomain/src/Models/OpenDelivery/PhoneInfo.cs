/*
 * Phone number, which validation requires, with an optional extension.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class PhoneInfo
    {
        [Required()]
        public string Number { get; set; }

        public string Extension { get; set; }
    }
}
