/*
 * Hands out four lazily created LiteDB log providers, one per log file, each cached in its own
 * static field after the first request. Every getter builds settings with a name, folder, file
 * name and a 30-day retention, then passes them to GetProvider, which prepares the provider and
 * clears records older than the retention window before caching. Later calls reuse the cached
 * instance, so setup and clearing happen once per process for each log.
 */
using System;

using Consumer.Logs.LiteDb;

namespace Consumer.Common.Logs
{
    public class LiteDbLogging
    {
        static LiteDbLogProvider consumerProvider = null;
        static LiteDbLogProvider smartProvider = null;
        static LiteDbLogProvider pedidoOnlineProvider = null;
        static LiteDbLogProvider mobileProvider = null;

        /// <summary>
        /// Builds the cutoff as midnight today minus DiasRetencao days, so a retention of 30 gives
        /// midnight thirty days back. Prepare is called before ClearDataBefore, so clearing runs
        /// against a provider that is already prepared.
        /// </summary>
        static LiteDbLogProvider GetProvider(LiteDbLoggerSettings settings)
        {
            var limite = DateTime.Today.AddDays(settings.DiasRetencao * -1);
            
            var provider = new LiteDbLogProvider(settings);
            provider.Prepare();
            provider.ClearDataBefore(limite);

            return provider;
        }

        public static LiteDbLogProvider GetConsumerProvider()
        {
            if (consumerProvider == null)
            {
                consumerProvider = GetProvider(new LiteDbLoggerSettings("consumer-log")
                {
                    FilePath = PathHelper.LogFolder,
                    FileName = "Consumer-log.db",
                    DiasRetencao = 30
                });
            }
            return consumerProvider;
        }

        /// <summary>
        /// The appDataFolder argument only matters on the first call: once smartProvider is set,
        /// later calls return it whatever folder they pass. A null folder falls back to
        /// PathHelper.LogFolder.
        /// </summary>
        public static LiteDbLogProvider GetSmartDeliveryProvider(string appDataFolder = null)
        {
            if (smartProvider == null)
            {
                smartProvider = GetProvider(new LiteDbLoggerSettings("smartdelivery-log")
                {
                    FilePath = appDataFolder ?? PathHelper.LogFolder,
                    FileName = "SmartDelivery-log.db",
                    DiasRetencao = 30
                });
            }
            return smartProvider;
        }

        public static LiteDbLogProvider GetPedidoOnlineProvider(string appDataFolder = null)
        {
            if (pedidoOnlineProvider == null)
            {
                pedidoOnlineProvider = GetProvider(new LiteDbLoggerSettings("pedidoonline-log")
                {
                    FilePath = appDataFolder ?? PathHelper.LogFolder,
                    FileName = "PedidoOnline-log.db",
                    DiasRetencao = 30
                });
            }
            return pedidoOnlineProvider;
        }

        public static LiteDbLogProvider GetMobileProvider(string appDataFolder = null)
        {
            if (mobileProvider == null)
            {
                mobileProvider = GetProvider(new LiteDbLoggerSettings("mobile-log")
                {
                    FilePath = appDataFolder ?? PathHelper.LogFolder,
                    FileName = "Mobile-log.db",
                    DiasRetencao = 30
                });
            }
            return mobileProvider;
        }
    }
}
