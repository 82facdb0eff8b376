/*
 * Entity Framework mapping of the ORDERINTEGRATION table, the parent row that the event, fault
 * item, JSON, cancellation and local link entities point to through ORDERINTEGRATIONID. Status
 * enums, flag columns and timestamps describe the order, and PROVIDERORIGIN ties it to a
 * DeliveryHubProvider.
 */
using DeliveryIntegration.Domain.Enumerators;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DeliveryIntegration.Domain.Entities
{
    [Table("ORDERINTEGRATION")]
    public class OrderIntegration
    {
        /// <summary>
        /// Only EVENTS and FAULTITEMS are created here; CANCELLATION stays null on a new instance
        /// until it is set or loaded.
        /// </summary>
        public OrderIntegration()
        {
            EVENTS = new HashSet<OrderIntegrationEvents>();
            FAULTITEMS = new HashSet<OrderIntegrationFaultItem>();
        }
        [Key]
        public int ID { get; set; }
        public string ORIGINALID { get; set; }
        public string INTEGRATIONEVENTID { get; set; }
        public StatusOrderIntegration STATUSORDER { get; set; }
        public StatusItemsOrderIntegration STATUSITEMS { get; set; }
        public bool ISINTEGRATED { get; set; }
        public bool ISIMPORTED { get; set; }
        public bool ISCANCELED { get; set; }
        public bool ISSHIPPABLE { get; set; }
        public string MERCHANTID { get; set; }
        public string DISPLAYID { get; set; }
        public DateTime INSERTEDAT { get; set; }
        public DateTime? UPDATEDAT { get; set; }
        public DateTime? DELETEDAT { get; set; }
        [ForeignKey("DELIVERYHUBPROVIDER")]
        public short PROVIDERORIGIN { get; set; }
        public DeliveryHubProvider DELIVERYHUBPROVIDER { get; set; }
        /// <summary>
        /// These two collections are not virtual, unlike JSON, CANCELLATION and LOCALLINK, so
        /// proxies cannot lazy-load them and they need Include or explicit loading.
        /// </summary>
        public ICollection<OrderIntegrationEvents> EVENTS { get; set; }
        public ICollection<OrderIntegrationFaultItem> FAULTITEMS { get; set; }
        public virtual OrderIntegrationJson JSON { get; set; }
        public virtual ICollection<OrderIntegrationCancellation> CANCELLATION { get; set; }
        public virtual OrderIntegrationLocalLink LOCALLINK { get; set; }
    }
}
