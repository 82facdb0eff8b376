/*
 * Request models for the PaymentHub client. Each request takes the user and application tokens
 * through its constructor and keeps them read-only. Subclasses add the fields their endpoint
 * needs, such as PaymentIdRequest's fixed PaymentId, which the client puts in the URL path.
 * CreatePaymentRequest fixes method id, reference and amount at construction, while installments,
 * description and customer stay settable.
 */
using Newtonsoft.Json;

namespace Consumer.PaymentHub.Provider.Models.Requests
{
    /// <summary>
    /// Base das requisições: os tokens vão nos cabeçalhos, não no corpo
    /// </summary>
    public abstract class PaymentHubRequest
    {
        [JsonIgnore]
        public string UserToken { get; }

        [JsonIgnore]
        public string AppToken { get; }

        protected PaymentHubRequest(string userToken, string appToken)
        {
            UserToken = userToken;
            AppToken = appToken;
        }
    }

    /// <summary>
    /// These three filters travel in the query string, not in a body; the client sends a null
    /// filter as an empty value.
    /// </summary>
    public class UserPaymentMethodsRequest : PaymentHubRequest
    {
        public string Acquirer { get; set; }

        public string Provider { get; set; }

        public string Type { get; set; }

        public UserPaymentMethodsRequest(string userToken, string appToken) : base(userToken, appToken)
        {
        }
    }

    public class CreatePaymentRequest : PaymentHubRequest
    {
        public string PaymentMethodId { get; }

        public string ReferenceId { get; }

        public decimal Amount { get; }

        /// <summary>
        /// An unset value still goes out as 0, since only null values are dropped from the body.
        /// </summary>
        public int Installments { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Left null, the whole customer object is omitted from the JSON body.
        /// </summary>
        public Customer Customer { get; set; }

        public CreatePaymentRequest(string paymentMethodId, string referenceId, decimal amount, string userToken, string appToken)
            : base(userToken, appToken)
        {
            PaymentMethodId = paymentMethodId;
            ReferenceId = referenceId;
            Amount = amount;
        }
    }

    public abstract class PaymentIdRequest : PaymentHubRequest
    {
        public string PaymentId { get; }

        protected PaymentIdRequest(string paymentId, string userToken, string appToken) : base(userToken, appToken)
        {
            PaymentId = paymentId;
        }
    }

    public class CheckPaymentStatusRequest : PaymentIdRequest
    {
        public CheckPaymentStatusRequest(string paymentId, string userToken, string appToken) : base(paymentId, userToken, appToken)
        {
        }
    }

    public class GetPaymentRequest : PaymentIdRequest
    {
        public GetPaymentRequest(string paymentId, string userToken, string appToken) : base(paymentId, userToken, appToken)
        {
        }
    }

    public class CancelPaymentRequest : PaymentIdRequest
    {
        public CancelPaymentRequest(string paymentId, string userToken, string appToken) : base(paymentId, userToken, appToken)
        {
        }
    }
}
