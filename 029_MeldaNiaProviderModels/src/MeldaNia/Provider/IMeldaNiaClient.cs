using MeldaNia.Provider.Services;

namespace MeldaNia.Provider
{
    /// <summary>
    /// High level interface responsible for abstracting all services of the provider.
    /// </summary>
    public interface IMeldaNiaClient
    {
        #region Properties

        /// <summary>
        /// Gets the settings of this provider.
        /// </summary>
        MeldaNiaSettings Settings { get; }

        /// <summary>
        /// Gets the benefits service interface to expose available APIs.
        /// </summary>
        IBenefitsService Benefits { get; }

        /// <summary>
        /// Gets the catalog service interface to expose available APIs.
        /// </summary>
        ICatalogService Catalog { get; }

        /// <summary>
        /// Gets the logistics service interface to expose available APIs.
        /// </summary>
        ILogisticsService Logistics { get; }

        /// <summary>
        /// Gets the merchants service interface to expose available APIs.
        /// </summary>
        IMerchantsService Merchants { get; }

        /// <summary>
        /// Gets the polling service interface to expose available APIs.
        /// </summary>
        IPollingService Polling { get; }

        /// <summary>
        /// Gets the sales service interface to expose available APIs.
        /// </summary>
        ISalesService Sales { get; }

        /// <summary>
        /// Gets the MeldaNia service interface to expose operational APIs.
        /// </summary>
        IMeldaNiaService MeldaNia { get; }

        #endregion
    }
}
