/*
 * Models the delivery availability answer: DeliveryAvailabilityResponse extends ErrorResponse with
 * a price quote, a min and max delivery time, an integer distance, an id and the accepted payment
 * methods. Quote splits the price into gross value, raise, discount and net value as doubles.
 * PaymentMethod describes each accepted method by id, brand, liability, payment type and method.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{

    public class DeliveryTime
    {
        public int min { get; set; }
        public int max { get; set; }
    }

    public class PaymentMethod
    {
        public string id { get; set; }
        public string brand { get; set; }
        public string liability { get; set; }
        public string paymentType { get; set; }
        public string method { get; set; }
    }

    public class Quote
    {
        public double grossValue { get; set; }
        public double raise { get; set; }
        public double discount { get; set; }
        public double netValue { get; set; }
    }

    public class DeliveryAvailabilityResponse : ErrorResponse
    {
        public Quote quote { get; set; }
        public DeliveryTime deliveryTime { get; set; }
        public int distance { get; set; }
        public string id { get; set; }
        public bool hasPaymentMethods { get; set; }
        public List<PaymentMethod> paymentMethods { get; set; }
    }
}
