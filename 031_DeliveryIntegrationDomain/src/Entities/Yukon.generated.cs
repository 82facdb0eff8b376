/*
 * Entity Framework mappings for the tables around an integrated order. Fault items, stored JSON, a
 * local link and cancellations each belong to an OrderIntegration through ORDERINTEGRATIONID,
 * shipping rows may optionally link to one, and HANDSHAKE rows have no relationship at all.
 * OrderIntegrationJson and OrderIntegrationLocalLink use that id as their own key, allowing at
 * most one row of each per order, while fault items and cancellations have their own ID and can
 * repeat.
 */
namespace DeliveryIntegration.Domain.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using DeliveryIntegration.Domain.Enumerators;

    [Table("ORDERINTEGRATIONFAULTITEM")]
    public class OrderIntegrationFaultItem
    {
        public OrderIntegrationFaultItem() { }

        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Non-nullable, so every fault item must belong to an existing OrderIntegration.
        /// </summary>
        [ForeignKey("ORDERINTEGRATION")]
        public int ORDERINTEGRATIONID { get; set; }
        public OrderIntegration ORDERINTEGRATION { get; set; }

        public string LOCALREFERENCEID { get; set; }
        public string NAME { get; set; }
        /// <summary>
        /// QUANTITY and PRICE are decimals, so fractional quantities are accepted.
        /// </summary>
        public decimal QUANTITY { get; set; }
        public decimal PRICE { get; set; }

        public string FAULTDETAILS { get; set; }
        /// <summary>
        /// Both ids start as empty strings rather than null on a new instance.
        /// </summary>
        public string INTEGRATIONITEMID { get; set; } = "";
        public string INTEGRATIONTOPITEMID { get; set; } = "";
        public bool REVIEWED { get; set; }

        public DateTime INSERTEDAT { get; set; }
        public DateTime? UPDATEDAT { get; set; }
        public DateTime? DELETEDAT { get; set; }

    }
    [Table("ORDERINTEGRATIONJSON")]
    public class OrderIntegrationJson
    {
        public OrderIntegrationJson() { }

        /// <summary>
        /// Key and ForeignKey on the same property make this a shared primary key: the JSON row's
        /// key is the order's ID.
        /// </summary>
        [Key]
        [ForeignKey("ORDERINTEGRATION")]
        public int ORDERINTEGRATIONID { get; set; }
        public OrderIntegration ORDERINTEGRATION { get; set; }

        public string ORIGINALJSON { get; set; }
        public string PROCESSEDJSON { get; set; }
        public DateTime INSERTEDAT { get; set; }
        public DateTime? UPDATEDAT { get; set; }
        public DateTime? DELETEDAT { get; set; }
    }

    [Table("ORDERINTEGRATIONLOCALLINK")]
    public class OrderIntegrationLocalLink
    {
        public OrderIntegrationLocalLink() { }

        [Key]
        [Required]
        [ForeignKey("ORDERINTEGRATION")]
        public int ORDERINTEGRATIONID { get; set; }
        public OrderIntegration ORDERINTEGRATION { get; set; }

        [Required]
        public int LOCALORDERID { get; set; }
        public int LOCALUSERID { get; set; }
        
        public string MACHINEHARDWAREID { get; set; }
        
        public DateTime INSERTEDAT { get; set; }
        public DateTime? UPDATEDAT { get; set; }
        public DateTime? DELETEDAT { get; set; }
    }

    [Table("ORDERINTEGRATIONCANCELLATION")]
    public class OrderIntegrationCancellation
    {
        public OrderIntegrationCancellation() { }

        [Key]
        public int ID { get; set; }

        [ForeignKey("ORDERINTEGRATION")]
        public int ORDERINTEGRATIONID { get; set; }
        /// <summary>
        /// Virtual, unlike the other ORDERINTEGRATION navigations in this file, so proxies can
        /// lazy-load it.
        /// </summary>
        public virtual OrderIntegration ORDERINTEGRATION { get; set; }

        /// <summary>
        /// Both enums are stored by default as their underlying integer values.
        /// </summary>
        public OrderIntegrationActors REQUESTEDBY { get; set; }
        public CancellationOrderIntegrationStatus LASTSTATUS { get; set; }
        public string DETAILS { get; set; }
        public DateTime INSERTEDAT { get; set; }
        public DateTime? UPDATEDAT { get; set; }
        public DateTime? DELETEDAT { get; set; }
    }

    [Table("ORDERSHIPPING")]
    public class OrderShipping
    {
        public OrderShipping() { }

        [Key]
        public int ID { get; set; }

        public int LOCALORDERID { get; set; }
        /// <summary>
        /// Nullable, so a shipping row can be saved with only LOCALORDERID and no OrderIntegration
        /// row.
        /// </summary>
        [ForeignKey("ORDERINTEGRATION")]
        public int? ORDERINTEGRATIONID { get; set; }
        public OrderIntegration ORDERINTEGRATION { get; set; }
        /// <summary>
        /// Unlike ORDERINTEGRATIONID, this is non-nullable, so every shipping row needs a
        /// DeliveryHubProvider.
        /// </summary>
        [ForeignKey("DELIVERYHUBPROVIDER")]
        public short PROVIDERORIGIN { get; set; }
        public DeliveryHubProvider DELIVERYHUBPROVIDER { get; set; }
        public short? SUBPROVIDERID { get; set; }
        public string EXTERNALID { get; set; }
        public string TRACKINGURL { get; set; }
        /// <summary>
        /// VALUE is a double rather than a decimal, so it is subject to binary floating-point
        /// rounding.
        /// </summary>
        public double? VALUE { get; set; }
        public string METHOD { get; set; }
        public string BRAND { get; set; }

        public int LOCALUSERID { get; set; }

        public DateTime INSERTEDAT { get; set; }
        public DateTime? UPDATEDAT { get; set; }
        public DateTime? DELETEDAT { get; set; }
    }

    [Table("HANDSHAKE")]
    public class OrderIntegrationEventsHandshake
    {
        public OrderIntegrationEventsHandshake() { }

        /// <summary>
        /// Not linked to OrderIntegration: ORDERID and MERCHANTID are plain strings with no
        /// navigation.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public string CODE { get; set; }
        public string FULLCODE { get; set; }
        public string ORDERID { get; set; }
        public string MERCHANTID { get; set; }
        public DateTime CREATEDAT { get; set; }
        public string METADATA { get; set; }
        public string USERSTATUS { get; set; }
    }
}
