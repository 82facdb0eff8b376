/*
 * JSON POST request, authenticated with a bearer token, that sends a subscription id, an order id
 * and guid, and a CustomerRequest; it also defines CustomerDetailRequest, a set of customer detail
 * answers.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class ValidateSubscriptionRequest 
        : Request
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public string OrderGuid { get; set; }
        public CustomerRequest Customer { get; set; }

        public ValidateSubscriptionRequest(string accessToken, int id, int orderId, string orderGuid, CustomerRequest customer)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);
            Id = id;
            OrderId = orderId;
            OrderGuid = orderGuid;
            Customer = customer;
        }
    }

    public class CustomerDetailRequest
    {
        public string OpeningDeadline { get; set; }
        public string CurrentManagementSystem { get; set; }
        public string EmployeeNumber { get; set; }

        /// <summary>
        /// These flags are nullable, so an unanswered question stays null rather than reading as
        /// false.
        /// </summary>
        public bool? TableTicket { get; set; }
        public bool? DeliveryByApp { get; set; }
        public bool? DeliveryByPhone { get; set; }
        public bool? Balcony { get; set; }
        public bool? Fiscal { get; set; }
    }
}
