/*
 * Success flag and error text; ForgetSavedCard throws with Error whenever Success is false.
 */
namespace CALVONO.Common.PaymentHub.Models
{
    public class PaymentHubSimpleResponse
    {
        public bool Success { get; set; }
        public string Error { get; set; }
    }
}
