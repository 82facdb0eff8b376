/*
 * Plain data classes, with no methods, for an order in the OpenDelivery shape. OrderDetail is the
 * root and nests Merchant, lists of OrderItem (each with OrderItemOption entries), Fee and
 * Discount, plus Customer, and Delivery with its Address and Coordinate, and Indoor. The static
 * classes hand out fixed uppercase codes that several properties take as initial values, so a new
 * object already carries, for example, LastEvent "CREATED" and OrderTiming "INSTANT". The
 * DataAnnotations attributes only take effect when a validator runs over the object; assigning a
 * property never checks them. ConsumerItemInfo and MerchantDto are not referenced by the other
 * classes in this file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DeliveryIntegration.Domain.Models.OpenDelivery
{
    /// <summary>
    /// Endereço de entrega do cliente.
    /// https://openis.io/delivery
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings by default, while the regex
        /// alone lets null through, so both attributes are needed. The pattern accepts exactly two
        /// uppercase ASCII letters: "BR" passes, while "br" or "BRA" fail.
        /// </summary>
        [Required]
        [RegularExpression("^[A-Z]{2}$")]
        public string Country { get; set; }

        [Required]
        public string State { get; set; }

        [Required]
        public string City { get; set; }

        [Required]
        public string District { get; set; }

        [Required]
        public string Street { get; set; }

        [Required]
        public string Number { get; set; }

        /// <summary>
        /// Complement and Reference carry no Required attribute, so null or empty values pass
        /// validation, unlike the address fields around them.
        /// </summary>
        public string Complement { get; set; }

        public string Reference { get; set; }

        [Required]
        public string FormattedAddress { get; set; }

        [Required]
        public string PostalCode { get; set; }

        /// <summary>
        /// Coordinates is optional, and Coordinate's own fields have no attributes, so a missing or
        /// zero position is never flagged by attribute validation.
        /// </summary>
        public Coordinate Coordinates { get; set; }
    }

    public class ConsumerItemInfo
    {
        public int ItemID { get; set; }

        public int? ParentItemID { get; set; }

        public string ItemSource { get; set; }

        public string Type { get; set; }
    }

    public class Coordinate
    {
        /// <summary>
        /// Stored as float, which keeps about seven significant digits, so a latitude of
        /// -23.5505199 comes back near -23.55052. The Coordinates class among the order response
        /// types uses double for the same values.
        /// </summary>
        public float Latitude { get; set; }
        public float Longitude { get; set; }
    }

    /// <summary>
    /// https://openis.io/delivery/enums/currency
    /// </summary>
    public static class Currencies
    {
        /// <summary>
        /// Like every code class in this file, this exposes get-only static properties rather than
        /// const. These codes therefore cannot appear as case labels or attribute arguments;
        /// compare them with == or string.Equals.
        /// </summary>
        public static string BrasilianReal => "BRL";
    }

    public class Customer
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DocumentNumber { get; set; }        
        public PhoneInfo Phone { get; set; }
        public string Email { get; set; }
        public int OrdersCountOnMerchant { get; set; }
    }

    /// <summary>
    /// https://openis.io/delivery/enums/deliveredbytype
    /// </summary>
    public static class DeliveredByTypes
    {
        public static string Merchant => "MERCHANT";
        public static string Marketplace => "MARKETPLACE";
    }

    /// <summary>
    /// https://openis.io/delivery
    /// </summary>
    public class Delivery
    {
        public Address DeliveryAddress { get; set; }

        /// <summary>
        /// Held as a string rather than DateTime, so the property itself does no parsing or format
        /// check.
        /// </summary>
        [StringDateTime]
        public string EstimatedDeliveryDateTime { get; set; }

        [StringDateTime]
        public string DeliveryDateTime { get; set; }

        public string PickupCode { get; set; }

        /// <summary>
        /// Starts as "MERCHANT". A payload without this field leaves the default in place, while an
        /// explicit null overwrites it.
        /// </summary>
        public string DeliveredBy { get; set; } = DeliveredByTypes.Merchant;
    }

    public class Discount
    {
        public PriceCurrency Amount { get; set; }
        /// <summary>
        /// Target is a plain string, so any text is accepted; DiscountTargets holds the codes this
        /// file defines for it.
        /// </summary>
        public string Target { get; set; }
        public string TargetId { get; set; }
        public List<SponsorshipValue> SponsorshipValues { get; set; }
    }

    /// <summary>
    /// https://openis.io/delivery/enums/discounttarget
    /// </summary>
    public static class DiscountTargets
    {
        public static string Cart => "CART";
        public static string DeliveryFee => "DELIVERY_FEE";
        public static string Item => "ITEM";
    }

    /// <summary>
    /// https://openis.io/delivery
    /// </summary>
    public class Fee
    {
        public string Name { get; set; }
        /// <summary>
        /// New fees default to type "DELIVERY_FEE" received by "MARKETPLACE", while Delivery
        /// defaults DeliveredBy to "MERCHANT", so a fee with other values must set both explicitly.
        /// </summary>
        public string Type { get; set; } = FeeTypes.DeliveryFee;
        public string ReceivedBy { get; set; } = FeeReceivedByTypes.Marketplace;
        public string ReceiverDocument { get; set; }
        public PriceCurrency Price { get; set; }
        public string Observation { get; set; }
    }

    /// <summary>
    /// https://openis.io/delivery/enums/receivedbytype
    /// </summary>
    public static class FeeReceivedByTypes
    {
        public static string Marketplace => "MARKETPLACE";
        public static string Merchant => "MERCHANT";
        public static string LogisticServices => "LOGISTIC_SERVICES";
    }

    /// <summary>
    /// https://openis.io/delivery/enums/feetype
    /// </summary>
    public static class FeeTypes
    {
        public static string DeliveryFee => "DELIVERY_FEE";
        public static string ServiceFee => "SERVICE_FEE";
        public static string Tip => "TIP";
    }

    /// <summary>
    /// https://openis.io/delivery
    /// </summary>
    public class Indoor
    {
        /// <summary>
        /// Mode starts as "DEFAULT". Place, Tab and Seat are plain strings, and no check ties them
        /// to the chosen mode.
        /// </summary>
        public string Mode { get; set; } = IndoorModes.Default;
        [StringDateTime]
        public string IndoorDateTime { get; set; }
        public string Place { get; set; }
        public string Tab { get; set; }
        public string Seat { get; set; }
        public string WaiterCode { get; set; }
    }

    /// <summary>
    /// https://openis.io/delivery/enums/indoormode
    /// </summary>
    public static class IndoorModes
    {
        public static string Default => "DEFAULT";
        public static string Place => "PLACE";
        public static string Tab => "TAB";
        public static string Terminal => "TERMINAL";
    }

    /// <summary>
    /// https://openis.io/delivery
    /// </summary>
    public class Merchant
    {
        /// <summary>
        /// StringLength caps Id at 100 characters and Name at 500, so a 501-character Name fails.
        /// Null passes StringLength, so a missing Id is not caught here.
        /// </summary>
        [StringLength(100)]
        public string Id { get; set; }

        [StringLength(500)]
        public string Name { get; set; }
    }

    public class MerchantDto
    {
        public string MerchantID { get; set; }
        public short ProviderID { get; set; }
        public short? SubProviderID { get; set; }
        /// <summary>
        /// Initialised to String.Empty, so a new instance never starts with a null ClientSecret.
        /// ProviderID is a short, limited to -32768..32767, while SubProviderID may be null.
        /// </summary>
        public string ClientSecret { get; set; } = String.Empty;
    }

    /// <summary>
    /// https://openis.io/delivery
    /// </summary>
    public class OrderDetail
    {
        /// <summary>
        /// Id is the only Required member of OrderDetail, so every nested section may be null and
        /// still pass this class's own attributes.
        /// </summary>
        [Required]
        public string Id { get; set; }

        public string DisplayId { get; set; }

        public string SourceAppId { get; set; }

        public string SalesChannel { get; set; }

        public string VirtualBrand { get; set; }

        public string Type { get; set; } = OrderTypes.Delivery;

        [StringDateTime]
        public string CreatedAt { get; set; }

        [StringDateTime]
        public string PreparationStartDateTime { get; set; }

        public string LastEvent { get; set; } = OrderEvents.Created;

        public string OrderTiming { get; set; } = OrderTimings.Instant;

        /// <summary>
        /// Starts at "PRIORITY1", the first of the five OrderPriorities codes.
        /// </summary>
        public string OrderPriority { get; set; } = OrderPriorities.Priority1;

        public Merchant Merchant { get; set; }

        public List<OrderItem> Items { get; set; }

        public List<Fee> OtherFees { get; set; }

        public List<Discount> Discounts { get; set; }

        public OrderTotal Total { get; set; }

        /// <summary>
        /// Holds a single Payment object, not a list.
        /// </summary>
        public Payment Payments { get; set; }

        public TaxInvoice TaxInvoice { get; set; }

        public Customer Customer { get; set; }

        public Schedule Schedule { get; set; }

        public Delivery Delivery { get; set; }

        public Takeout Takeout { get; set; }

        public Indoor Indoor { get; set; }

        /// <summary>
        /// The four Send flags default to false, so each stays off unless a caller sets it.
        /// </summary>
        public bool SendPreparing { get; set; }

        public bool SendDelivered { get; set; }

        public bool SendPickedUp { get; set; }

        public bool SendTracking { get; set; }

        public string ExtraInfo { get; set; }
    }

    /// <summary>
    /// https://openis.io/delivery/enums/event
    /// </summary>
    public static class OrderEvents
    {
        public static string Created => "CREATED";
        public static string Confirmed => "CONFIRMED";
        public static string PreparationRequested => "PREPARATION_REQUESTED";
        public static string Preparing => "PREPARING";
        public static string ReadyForPickup => "READY_FOR_PICKUP";
        public static string Dispatched => "DISPATCHED";
        public static string PickupAreaAssigned => "PICKUP_AREA_ASSIGNED";
        public static string PickedUp => "PICKED_UP";
        public static string Delivered => "DELIVERED";
        public static string Concluded => "CONCLUDED";
        /// <summary>
        /// CancellationRequested, CancellationRequestDenied, OrderCancellationRequest and
        /// CancelledDenied are four distinct strings, and a comparison against one never matches
        /// another. Nothing here orders the events or limits which event may follow which.
        /// </summary>
        public static string CancellationRequested => "CANCELLATION_REQUESTED";
        public static string CancellationRequestDenied => "CANCELLATION_REQUEST_DENIED";
        public static string Cancelled => "CANCELLED";
        public static string OrderCancellationRequest => "ORDER_CANCELLATION_REQUEST";
        public static string CancelledDenied => "CANCELLED_DENIED";
    }

    /// <summary>
    /// https://openis.io/delivery
    /// </summary>
    public class OrderItem
    {
        public string Id { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// Starts as ProductUnits.UN, the same default as OrderItemOption.Unit.
        /// </summary>
        public string Unit { get; set; } = ProductUnits.UN;

        public string Name { get; set; }

        /// <summary>
        /// SKU, Code de barra, ...
        /// </summary>
        public string ExternalCode { get; set; }

        public string Ean { get; set; }

        /// <summary>
        /// Quantity is decimal, so a fractional amount such as 0.5 is held exactly. No member
        /// computes SubtotalPrice or TotalPrice from UnitPrice and Quantity, so whoever fills the
        /// item must keep them consistent.
        /// </summary>
        public decimal Quantity { get; set; }

        public string SpecialInstructions { get; set; }

        public PriceCurrency UnitPrice { get; set; }

        public PriceCurrency OriginalPrice { get; set; }

        public bool ScalePriceApplied { get; set; }

        public PriceCurrency OptionsPrice { get; set; }

        public PriceCurrency SubtotalPrice { get; set; }

        public PriceCurrency TotalPrice { get; set; }

        public OrderItemIndoor Indoor { get; set; }

        public List<OrderItemOption> Options { get; set; }
    }

    public class OrderItemIndoor
    {
        public string ProductionPoint { get; set; }
    }

    public class OrderItemOption
    {
        public int Index { get; set; }

        public string Id { get; set; }

        public string Unit { get; set; } = ProductUnits.UN;

        public string Name { get; set; }

        /// <summary>
        /// SKU, Code de barra, ...
        /// </summary>
        public string ExternalCode { get; set; }

        public string Ean { get; set; }

        public decimal Quantity { get; set; }

        public PriceCurrency UnitPrice { get; set; }

        public PriceCurrency OriginalPrice { get; set; }

        public PriceCurrency SubtotalPrice { get; set; }

        public PriceCurrency TotalPrice { get; set; }

        public string SpecialInstructions { get; set; }
    }

    /// <summary>
    /// https://openis.io/delivery/enums/priority
    /// </summary>
    public static class OrderPriorities
    {
        public static string Priority1 => "PRIORITY1";
        public static string Priority2 => "PRIORITY2";
        public static string Priority3 => "PRIORITY3";
        public static string Priority4 => "PRIORITY4";
        public static string Priority5 => "PRIORITY5";
    }

    /// <summary>
    /// https://openis.io/delivery/enums/ordertiming
    /// </summary>
    public static class OrderTimings
    {
        /// <summary>
        /// ONDEMAND has no underscore, unlike codes such as "READY_FOR_PICKUP", so it must be
        /// matched exactly as written.
        /// </summary>
        public static string Instant => "INSTANT";
        public static string Scheduled => "SCHEDULED";
        public static string OnDemand => "ONDEMAND";
    }
}
