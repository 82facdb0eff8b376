/*
 * Response models for the PaymentHub client. Each implements IPaymentHubResponse so the client can
 * create an empty instance and fill in only ErrorMessage when a call fails. PaymentMethodsResponse
 * is itself the list of methods. PaymentResponse starts with non-null Details and Pix objects, so
 * readers can walk Details.Pix without null checks.
 */
using System.Collections.Generic;

namespace Consumer.PaymentHub.Provider.Models.Responses
{
    public interface IPaymentHubResponse
    {
        string ErrorMessage { get; set; }
    }

    public class PaymentMethod
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// Read from a JSON array, which has no error field, so ErrorMessage is set only by the client
    /// when a call fails.
    /// </summary>
    public class PaymentMethodsResponse : List<PaymentMethod>, IPaymentHubResponse
    {
        public string ErrorMessage { get; set; }

        public bool HasError() => !string.IsNullOrEmpty(ErrorMessage);
    }

    public class PaymentStatusResponse : IPaymentHubResponse
    {
        public string Id { get; set; }

        public string Status { get; set; }

        public string ErrorMessage { get; set; }

        public bool HasError() => !string.IsNullOrEmpty(ErrorMessage);
    }

    public class PaymentResponse : PaymentStatusResponse
    {
        public string ReferenceId { get; set; }

        public string PaymentMethodName { get; set; }

        public decimal Amount { get; set; }

        public PaymentDetails Details { get; set; } = new PaymentDetails();
    }

    public class PaymentDetails
    {
        public string AuthorizationCode { get; set; }

        public PixDetails Pix { get; set; } = new PixDetails();
    }

    public class PixDetails
    {
        public string PixId { get; set; }

        public string PixTransactionId { get; set; }

        public string PixImageInBase64 { get; set; }
    }
}
