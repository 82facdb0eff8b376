/*
 * Exposes named JSON text loggers as static properties, each backed by a lazily created provider
 * in its own static field. Most are daily: the getter rebuilds the provider when it is missing or
 * when its CreatedAt differs from today's date, so the first access after midnight switches to a
 * new provider. Instalador and Eventos are created once per process and never replaced, using the
 * Persistent and Unique occurrence modes. Every provider here is created through
 * TextFileExtensions in PathHelper.LogFolder.
 */
using System;
using Consumer.CommonObjects.Logging;
using Consumer.Logs.Text;


namespace Consumer.Common.Logs
{
    public class TextLogging
    {
        static DateTime currentDate = DateTime.Today;

        static TextFileLogProvider consumerDailyLogger = null;
        static TextFileLogProvider dbUtilsDailyLogger = null;
        static TextFileLogProvider deliveryHubLogger = null;
        static TextFileLogProvider instaladorDailyLogger = null;
        static TextFileLogProvider eventoOneLogger = null;
        static TextFileLogProvider profilerDailyLogger = null;
        static TextFileLogProvider fbErrorDailyLogger = null;
        static TextFileLogProvider consumerTotemDailyLogger = null;
        static TextFileLogProvider whatsAppBotDailyLogger = null;

        public static ILogger Consumer
        {
            get
            {
                // The factory passes DateTime.Today as the creation time of Daily providers, so
                // this check matches all day and stops matching at midnight, and the next access
                // then builds a provider for the new day. For example, a provider built at 14:00
                // was given today's midnight, so a call at 23:59 reuses it and a call at 00:01
                // replaces it.
                if (consumerDailyLogger == null || consumerDailyLogger.CreatedAt != DateTime.Today)
                {
                    currentDate = DateTime.Today;
                    consumerDailyLogger = TextFileExtensions.CreateTextJsonProvider("Consumer.log", FileOccurences.Daily);
                }
                // Only the Logger is returned. When a new day's provider is assigned, the previous
                // one is no longer held by this field.
                return consumerDailyLogger.Logger;
                
            }
        }

        public static ILogger DeliveryHub
        {
            get
            {
                if (deliveryHubLogger == null || deliveryHubLogger.CreatedAt != DateTime.Today)
                {
                    currentDate = DateTime.Today;
                    deliveryHubLogger = TextFileExtensions.CreateTextJsonProvider("DeliveryHub.log", FileOccurences.Daily);
                }
                return deliveryHubLogger.Logger;
                
            }
        }

        public static ILogger Instalador
        {
            get
            {
                // There is only a null check here, with no date comparison, so this Persistent
                // provider survives day changes and is built once per process.
                if (instaladorDailyLogger == null)
                {
                    instaladorDailyLogger = TextFileExtensions.CreateTextJsonProvider("Instalador.log", FileOccurences.Persistent);
                }
                return instaladorDailyLogger.Logger;
            }
        }

        public static ILogger Eventos
        {
            get
            {
                // Like Instalador, this provider is built once and never rebuilt, and it uses the
                // Unique occurrence mode.
                if (eventoOneLogger == null)
                {
                    currentDate = DateTime.Today;
                    eventoOneLogger = TextFileExtensions.CreateTextJsonProvider("Eventos.log", FileOccurences.Unique);
                }
                return eventoOneLogger.Logger;
            }
        }


        public static ILogger Profiler
        {
            get
            {
                if (profilerDailyLogger == null || profilerDailyLogger.CreatedAt != DateTime.Today)
                {
                    currentDate = DateTime.Today;
                    profilerDailyLogger = TextFileExtensions.CreateTextJsonProvider("Profiler.log", FileOccurences.Daily);
                }
                return profilerDailyLogger.Logger;
            }
        }

        public static ILogger FbError
        {
            get
            {
                if (fbErrorDailyLogger == null || fbErrorDailyLogger.CreatedAt != DateTime.Today)
                {
                    currentDate = DateTime.Today;
                    fbErrorDailyLogger = TextFileExtensions.CreateTextJsonProvider("FbError.log", FileOccurences.Daily);
                }
                return fbErrorDailyLogger.Logger;
            }
        }

        public static ILogger ConsumerTotem
        {
            get
            {
                if (consumerTotemDailyLogger == null || consumerTotemDailyLogger.CreatedAt != DateTime.Today)
                {
                    currentDate = DateTime.Today;
                    consumerTotemDailyLogger = TextFileExtensions.CreateTextJsonProvider("ConsumerTotem.log", FileOccurences.Daily);
                }
                return consumerTotemDailyLogger.Logger;
            }
        }

        public static ILogger DbUtils
        {
            get
            {
                if (dbUtilsDailyLogger == null || dbUtilsDailyLogger.CreatedAt != DateTime.Today)
                {
                    currentDate = DateTime.Today;
                    dbUtilsDailyLogger = TextFileExtensions.CreateTextJsonProvider("DbUtils.log", FileOccurences.Daily);
                }
                return dbUtilsDailyLogger.Logger;
            }
        }

        public static ILogger WhatsAppBot
        {
            get
            {
                // Follows the same midnight rollover as the other daily loggers. Each property
                // keeps its own field, so one logger rolling over does not rebuild the others.
                if (whatsAppBotDailyLogger == null || whatsAppBotDailyLogger.CreatedAt != DateTime.Today)
                {
                    currentDate = DateTime.Today;
                    whatsAppBotDailyLogger = TextFileExtensions.CreateTextJsonProvider("WhatsAppBot.log", FileOccurences.Daily);
                }
                return whatsAppBotDailyLogger.Logger;
            }
        }
    }
}
