/*
 * Normalized order model. PedidoModel is the root, linking the merchant, the customer, delivery
 * details with an address, the Payments, Item, Benefit and Total types from the order-detail
 * models, and additional fees. Schedule, Indoor, DineIn, Takeout and Picking are separate optional
 * sections, null unless assigned, each with its own time and notes fields. Nothing here checks
 * that these sections agree with OrderType.
 */
using DeliveryIntegration.Domain.Enumerators;
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models
{
    public class Customer
    {
        /// <summary>
        /// Campo no qual o legado salva o código no JSON.
        /// Não confundir com o ID de cadastro do cliente no ifood
        /// </summary>
        public string ExternalId { get; set; } // codCliente
        /// <summary>
        /// Pode ser nulo caso seja um pedido feito de balcão por cliente novo
        /// </summary>
        public int? LocalId { get; set; }// Codigo cliente Legado
        public string Phone { get; set; }
        public string Email { get; set; }
        public string DocumentNumber { get; set; }
        /// <summary>
        /// Preset to "CPF", so a customer whose document type is never set still reports CPF.
        /// </summary>
        public string DocumentType { get; set; } = "CPF";
        public string Name { get; set; }
        public string Localizer { get; set; }
        public int? OrdersCountOnMerchant { get; set; }
        public string Segmentation { get; set; }
    }

    public class Merchant
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class Coordinates
    {
        /// <summary>
        /// Decimal coordinates, unlike the double Coordenadas in the delivery-order payload.
        /// </summary>
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
    }

    public class DeliveryAddress
    {
        /// <summary>
        /// Flag and optional id for reusing a stored customer address; the id is nullable and
        /// nothing ties it to the flag.
        /// </summary>
        public bool CustomerAddressAlreadyExists { get; set; }
        public int? CustomerAddressId { get; set; }
        public string Reference { get; set; }
        public string Country { get; set; }
        public string StreetName { get; set; }
        public string StreetNumber { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public Coordinates Coordinates { get; set; }
        public string Neighborhood { get; set; }
        public string State { get; set; }
        public string Complement { get; set; }
    }

    public class Delivery
    {
        /// <summary>
        /// Mode and DeliveredBy are free text, not enums.
        /// </summary>
        public string Mode { get; set; }
        public string PickupCode { get; set; }
        public string DeliveredBy { get; set; }
        public DeliveryAddress DeliveryAddress { get; set; }
        /// <summary>
        /// Caso relevante é no pedido agendado
        /// </summary>
        public DateTime? DeliveryDateTime { get; set; }
        public string Description { get; set; }
        public string Observations { get; set; }
    }

    /// <summary>
    /// Non-nullable, so an unset window holds DateTime.MinValue at both ends.
    /// </summary>
    public class Schedule
    {
        public DateTime DeliveryDateTimeStart { get; set; }
        public DateTime DeliveryDateTimeEnd { get; set; }
    }

    public class Indoor
    {
        public string Mode { get; set; }
        public DateTime? DeliveryDateTime { get; set; }
        public string Table { get; set; }
        public string Observations { get; set; }
    }

    /// <summary>
    /// Holds only a time, with no mode or notes, unlike Indoor and Takeout.
    /// </summary>
    public class DineIn
    {
        public DateTime? DeliveryDateTime { get; set; }
    }

    public class Takeout
    {
        public string Mode { get; set; }
        public DateTime? TakeoutDateTime { get; set; }
        public string Observations { get; set; }
    }

    public class Picking
    {
        public string Picker { get; set; }
        /// <summary>
        /// Opções para troca caso o item não esteja disponível. Por padrão vem como null.
        /// Valores possíveis:<br></br>LEAVE_WITH_ITEMS_UNAVAILABLE<br></br>GRAB_ALTERNATIVE_ITEMS<br></br>ISSUE_FULL_REFUND
        /// </summary>
        public string ReplacementOptions { get; set; }
    }

    public class AdditionalFee
    {
        public string Type { get; set; }
        public decimal Value { get; set; }
    }

    public class PedidoModel
    {
        /// <summary>
        /// Origin is a plain int, while OrderType uses an enum.
        /// </summary>
        public int Origin { get; set; }
        public OrderType OrderType { get; set; }
        public string ExternalId { get; set; }
        public string DisplayId { get; set; }
        /// <summary>
        /// CreatedAt and ImportedAt are separate instants; neither is nullable.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime ImportedAt { get; set; }
        public Merchant Merchant { get; set; }
        public Customer Customer { get; set; }
        public Delivery DeliveryDetails { get; set; }
        public Payments Payments { get; set; }
        public List<Item> Items { get; set; }
        public List<Benefit> Benefits { get; set; }
        public Total Total { get; set; }
        /// <summary>
        /// Nullable; null when no preparation start time is set.
        /// </summary>
        public DateTime? PreparationStartDateTime { get; set; }
        public string ExtraInfo { get; set; }
        public string CustomerObservations { get; set; }

        public Schedule Schedule { get; set; }
        public Indoor Indoor { get; set; }
        public DineIn DineIn { get; set; }
        public Takeout Takeout { get; set; }
        public Picking Picking { get; set; }
        /// <summary>
        /// Itemized fees, kept apart from the single Total.AdditionalFees amount; nothing here
        /// keeps the two in step.
        /// </summary>
        public List<AdditionalFee> AdditionalFees { get; set; }
    }
}
