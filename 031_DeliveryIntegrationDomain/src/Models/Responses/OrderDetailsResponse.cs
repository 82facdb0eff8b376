/*
 * Shapes an order-details JSON payload for System.Text.Json. OrderDetailsResponse inherits the
 * error member from ErrorResponse and nests the classes below for payments, totals, delivery,
 * scheduling and fees. Property names are lowercase to match the JSON keys under default
 * case-sensitive binding, and IsTest is the PascalCase exception mapped through JsonPropertyName.
 * Several class names repeat ones in the OpenDelivery namespace, so code importing both namespaces
 * must qualify them.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Domain.Models.Responses
{
    public class OrderDetailsResponse : ErrorResponse
    {
        public List<Benefit> benefits { get; set; }
        public string orderType { get; set; }
        public Payments payments { get; set; }
        public Merchant merchant { get; set; }
        public string salesChannel { get; set; }
        public string category { get; set; }
        public Picking picking { get; set; }
        public string orderTiming { get; set; }
        /// <summary>
        /// Non-nullable DateTime members read as DateTime.MinValue when the key is absent, and a
        /// JSON null here throws a JsonException during deserialization.
        /// </summary>
        public DateTime createdAt { get; set; }
        public Total total { get; set; }
        public DateTime preparationStartDateTime { get; set; }
        public string id { get; set; }
        public string displayId { get; set; }
        public List<Item> items { get; set; }
        public Customer customer { get; set; }
        public string extraInfo { get; set; }
        public List<AdditionalFee> additionalFees { get; set; }

        [JsonPropertyName("isTest")]
        public bool IsTest { get; set; }

        public Delivery delivery { get; set; }

        public Schedule schedule { get; set; }

        public Indoor indoor { get; set; }

        public DineIn dineIn { get; set; }

        public Takeout takeout { get; set; }

        /// <summary>
        /// The JSON key must be spelled "additionalInfometadata" exactly for this property to bind
        /// under default options.
        /// </summary>
        public AdditionalInfo additionalInfometadata { get; set; }
    }
    public class SponsorshipValue
    {
        public string name { get; set; }
        public double value { get; set; }
        public string description { get; set; }
    }

    public class Benefit
    {
        public string targetId { get; set; }
        public List<SponsorshipValue> sponsorshipValues { get; set; }
        /// <summary>
        /// value is decimal here, while most amounts in this file are double, so mixing them needs
        /// an explicit cast.
        /// </summary>
        public decimal value { get; set; }
        public string target { get; set; }
    }

    public class Wallet
    {
        public string name { get; set; }
    }

    public class Cash
    {
        public double changeFor { get; set; }
    }

    public class Card
    {
        public string brand { get; set; }
    }

    public class Transaction
    {
        public string authorizationCode { get; set; }
        public string acquirerDocument { get; set; }
    }

    public class Payments
    {
        public List<Method> methods { get; set; }
        /// <summary>
        /// pending is double but prepaid is decimal, so adding them needs a cast. Double sums also
        /// drift: 0.1 + 0.2 gives 0.30000000000000004.
        /// </summary>
        public double pending { get; set; }
        public decimal prepaid { get; set; }
    }

    public class Merchant
    {
        public string name { get; set; }
        public string id { get; set; }
    }

    public class Picking
    {
        public string picker { get; set; }
        public string replacementOptions { get; set; }
    }

    public class ScalePrice
    {
        public double defaultPrice { get; set; }
        /// <summary>
        /// Holds one Scale object, not a list, so the payload must give an object here; a JSON
        /// array fails to deserialize.
        /// </summary>
        public Scale scales { get; set; }
    }

    public class Scale
    {
        public double price { get; set; }
        public int minQuantity { get; set; }
    }

    /// <summary>
    /// Each total is taken from the payload as given, and no member recomputes or cross-checks
    /// them.
    /// </summary>
    public class Total
    {
        public double benefits { get; set; }
        public double deliveryFee { get; set; }
        public double orderAmount { get; set; }
        public double subTotal { get; set; }
        public double additionalFees { get; set; }
    }

    public class AdditionalInfo
    {
        /// <summary>
        /// Each dictionary maps string to string, so every metadata value must be a JSON string; a
        /// number or nested object fails to deserialize.
        /// </summary>
        public List<Dictionary<string, string>> metadata { get; set; }
    }

    public class Phone
    {
        public string number { get; set; }
        public string localizer { get; set; }
        public DateTime localizerExpiration { get; set; }
    }

    public class AdditionalFee
    {
        public string type { get; set; }
        public double value { get; set; }
        public string description { get; set; }
        public string fullDescription { get; set; }
    }

    public class Coordinates
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    public class Delivery
    {
        public string mode { get; set; }
        public string pickupCode { get; set; }
        public string deliveredBy { get; set; }
        public DeliveryAddress deliveryAddress { get; set; }
        public DateTime deliveryDateTime { get; set; }
        public string observations { get; set; }
        public string description { get; set; }
    }

    public class Schedule
    {
        public DateTime deliveryDateTimeStart { get; set; }
        public DateTime deliveryDateTimeEnd { get; set; }
    }

    public class Indoor
    {
        public string mode { get; set; }
        public DateTime deliveryDateTime { get; set; }
        public string table { get; set; }
        public string observations { get; set; }
    }

    public class Takeout
    {
        public string mode { get; set; }
        public DateTime takeoutDateTime { get; set; }
        public string observations { get; set; }
    }

    public class DineIn
    {
        public DateTime deliveryDateTime { get; set; }
    }

    public class CancellationReason
    {
        public string description { get; set; }
        /// <summary>
        /// An int, so a code sent as a JSON string does not bind under default options.
        /// </summary>
        public int cancelCodeId { get; set; }
    }
}
