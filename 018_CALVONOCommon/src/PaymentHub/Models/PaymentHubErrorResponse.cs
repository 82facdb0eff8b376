/*
 * Error body of a failed hub reply; PaymentHubPagSeguroApi reads error from it.
 */
namespace CALVONO.Common.PaymentHub.Models
{
    public class PaymentHubErrorResponse
    {
        public string error { get; set; }
    }
}
