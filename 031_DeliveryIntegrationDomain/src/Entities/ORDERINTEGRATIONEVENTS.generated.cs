/*
 * Entity Framework mapping of the ORDERINTEGRATIONEVENTS table; each row belongs to one
 * OrderIntegration and records an event id, a status, details and timestamps.
 */
namespace DeliveryIntegration.Domain.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using DeliveryIntegration.Domain.Enumerators;

    [Table("ORDERINTEGRATIONEVENTS")]
    public class OrderIntegrationEvents
    {
        public OrderIntegrationEvents() { }

        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Names ORDERINTEGRATION as the navigation this key backs; because it is non-nullable,
        /// every event must point to an existing OrderIntegration.
        /// </summary>
        [ForeignKey("ORDERINTEGRATION")]
        public int ORDERINTEGRATIONID { get; set; }
        public OrderIntegration ORDERINTEGRATION { get; set; }
        public string ORDEREVENTID { get; set; }
        /// <summary>
        /// By default EF stores an enum as its underlying integer value.
        /// </summary>
        public StatusOrderIntegration STATUSORDER { get; set; }
        public string DETAILS { get; set; }
        public DateTime INSERTEDAT { get; set; }
        public DateTime? UPDATEDAT { get; set; }
        public DateTime? DELETEDAT { get; set; }

    }
}
