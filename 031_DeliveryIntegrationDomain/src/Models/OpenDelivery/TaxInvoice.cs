/*
 * Whether a tax invoice was issued, and the URL where it can be found.
 */
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    public class TaxInvoice
    {
        public bool Issued { get; set; }
        public string TaxInvoiceURL { get; set; }
    }
}
