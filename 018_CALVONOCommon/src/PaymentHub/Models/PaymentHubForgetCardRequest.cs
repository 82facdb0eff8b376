/*
 * Request naming the saved card token to remove, sent by PaymentHubApi.ForgetSavedCard.
 */
namespace CALVONO.Common.PaymentHub.Models
{
    public class PaymentHubForgetCardRequest: PaymentHubBaseRequest
    {
        public string CardToken { get; set; }
    }
}
