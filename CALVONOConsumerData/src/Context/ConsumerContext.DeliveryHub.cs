/*
 * Adds the DeliveryHub tables to the same ConsumerContext as a partial class. They cover
 * marketplace config and providers, and integrated orders with their events, JSON, faulty items,
 * local-order links, cancellations, shipping and event handshakes.
 */
using System.Data.Entity;
using DeliveryIntegration.Domain.Entities;

namespace CALVONO.Consumer.Data.Context
{
    /// <summary>
    /// Tabelas de configuração e de pedidos dos marketplaces (DeliveryHub).
    /// </summary>
    public partial class ConsumerContext
    {
        public virtual DbSet<DELIVERYHUBCONFIG> DELIVERYHUBCONFIG { get; set; }
        public virtual DbSet<DeliveryHubProvider> DELIVERYHUBPROVIDER { get; set; }
        /// <summary>
        /// ConfigurarModelo configures none of these types, so their mapping comes from their own
        /// annotations and EF conventions.
        /// </summary>
        public virtual DbSet<OrderIntegration> ORDERINTEGRATION { get; set; }
        public virtual DbSet<OrderIntegrationEvents> ORDERINTEGRATIONEVENTS { get; set; }
        public virtual DbSet<OrderIntegrationFaultItem> ORDERINTEGRATIONFAULTITEM { get; set; }
        public virtual DbSet<OrderIntegrationJson> ORDERINTEGRATIONJSON { get; set; }
        public virtual DbSet<OrderIntegrationLocalLink> ORDERINTEGRATIONLOCALLINK { get; set; }
        public virtual DbSet<OrderIntegrationCancellation> ORDERINTEGRATIONCANCELLATION { get; set; }
        public virtual DbSet<OrderShipping> ORDERSHIPPING { get; set; }
        /// <summary>
        /// The property is named HANDSHAKE while its type is OrderIntegrationEventsHandshake;
        /// queries use the property name.
        /// </summary>
        public virtual DbSet<OrderIntegrationEventsHandshake> HANDSHAKE { get; set; }
    }
}
