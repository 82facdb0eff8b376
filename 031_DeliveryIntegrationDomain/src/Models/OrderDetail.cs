/*
 * Order payment, benefit, total and item shapes used by the order model. Payments holds a list of
 * Method entries, each optionally carrying cash change, card brand and transaction details. Item
 * nests further Items through SubItens to form option trees.
 */
using DeliveryIntegration.Domain.Enumerators;
using System;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models
{
    public class SponsorshipValue
    {
        public string Name { get; set; }
        public decimal Value { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// A benefit value with its target and a list of named sponsorship amounts.
    /// </summary>
    public class Benefit
    {
        public string TargetId { get; set; }
        public string Target { get; set; }
        public List<SponsorshipValue> SponsorshipValues { get; set; }
        public decimal Value { get; set; }
    }

    public class Cash
    {
        /// <summary>
        /// Null when no change amount was given.
        /// </summary>
        public decimal? ChangeFor { get; set; }
    }

    public class Card
    {
        public string Brand { get; set; }
    }

    public class Transaction
    {
        public string AuthorizationCode { get; set; }
        public string AcquirerDocument { get; set; }
    }

    public class Method
    {
        /// <summary>
        /// Codigo de payment type enviado pelo delivery.
        /// Ao realizar o POST na api do legado, esse campo deverá ser incluído na raiz do JSON, de acordo com a variável Payments
        /// </summary>
        public int? LocalId { get; set; }
        public string Description { get; set; }
        public bool Prepaid { get; set; }
        public string Currency { get; set; }
        public string Type { get; set; }
        public decimal Value { get; set; }
        public Cash Cash { get; set; }
        public Card Card { get; set; }
        public Transaction Transaction { get; set; }
    }


    public class Payments
    {
        public List<Method> Methods { get; set; }
        /// <summary>
        /// Pending and Prepaid are decimal totals beside the method list; nothing here checks that
        /// they match the methods.
        /// </summary>
        public decimal Pending { get; set; }
        public decimal Prepaid { get; set; }
    }

    /// <summary>
    /// Every total is nullable, so an absent figure stays null rather than zero.
    /// </summary>
    public class Total
    {
        public decimal? Benefits { get; set; }
        public decimal? DeliveryFee { get; set; }
        public decimal? OrderAmount { get; set; }
        public decimal? SubTotal { get; set; }
        public decimal? AdditionalFees { get; set; }
    }

    public class Item
    {
        public int? LocalId { get; set; }

        /// <summary>
        /// Uses the ItemTypeForConsumer enum that ExternalCodeConverter switches on, but here it
        /// may be null.
        /// </summary>
        public ItemTypeForConsumer? ItemTypeForConsumer { get; set; }
        /// <summary>
        /// Não utilizado para mais nada, apenas para referência
        /// </summary>
        public string ItemTypeForIfood { get; set; }
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// Decimal, so fractional quantities such as 0.5 can be represented.
        /// </summary>
        public decimal Quantity { get; set; }
        public int Index { get; set; }
        public Unit Unit { get; set; }
        public string Ean { get; set; }
        public string[] PredefinedObservations { get; set; }
        public string Observations { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Defaults to an empty string, so it is never null unless assigned.
        /// </summary>
        public string ExternalId { get; set; } = "";
        /// <summary>
        /// Child items of the same type; null unless assigned, so nesting can reach any depth.
        /// </summary>
        public List<Item> SubItens { get; set; }
        public decimal ItemPrice { get; set; }
        public decimal SubItensPrice { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal? Addition { get; set; }
        public string ImageUrl { get; set; }
    }
}
