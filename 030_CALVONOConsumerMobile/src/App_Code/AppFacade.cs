/*
 * Gives the mobile web app one static place for the assembly version, the connection string, a
 * daily text log and factories for contexts and services. The connection string and log provider
 * are cached in static fields shared by every caller in the app domain, and each factory reads
 * them through the properties, so the first call fills the cache. PrepareLogger must run before
 * the first Logger read, because the path is only used when a provider is created.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Caching;
using Consumer.Common.Logs;
using Consumer.Logs.Text;
using Consumer.CommonObjects.Logging;
using Consumer.Services;
using CALVONO.Gestor.Dto;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;
using Consumer.ServiceAbstractions;
using CALVONO.Consumer.Data.Context;
using Consumer.ServiceAbstractions.Services;

namespace CALVONO.Consumer.Mobile.App_Code
{
    /// <summary>Centraliza o acesso a algumas propriedades que são utilizadas frequentemente.</summary>
    internal static class AppFacade
    {
        private static string connectionString;
        private static TextFileLogProvider logProvider;
        private static string logPath;

        public static Version VersaoSistema
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        public static string VersaoSistemaResumido => VersionExtensions.ObterVersaoResumida(VersaoSistema);


        /// <summary>
        /// Retorna a string de conexão
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // A null field means the value has not been fetched yet, so later reads skip
                // ContextHelper; if the helper returns null, the next read asks again.
                if (connectionString == null)
                {
                    connectionString =  ContextHelper.GetConnString();
                }
                return connectionString;
            }
           
        }

        public static ILogger Logger
        {
            get
            {
                // Recreates the provider when none exists or when it was created on an earlier
                // day, so the first read after midnight gets a new provider and writes a fresh
                // version line; within the same day the cached provider is returned.
                if (logProvider == null || logProvider.CreatedAt != DateTime.Today)
                {
                    logProvider = TextFileExtensions.CreateTextJsonProvider("Mobile.log", FileOccurences.OnceTheDayForExecution, logPath);

                    logProvider.Logger.WriteInfo("Versão: " + Assembly.GetExecutingAssembly().GetName().Version.ToString());
                }
                return logProvider.Logger;
            }
        }
        public static DbAccessSettings CreateDbSettings()
        {
            return new DbAccessSettings { ConnectionString = ConnectionString, WriteLog = false };
        }

        public static ConsumerContext CriarContexto()
        {
            return new ConsumerContext(ConnectionString);
        }

        public static ConsumerContext CriarContexto(bool carregamentoLento)
        {
            // Uses the parameterless constructor, so the cached ConnectionString is not passed
            // here; only lazy loading comes from the argument.
            var ctx = new ConsumerContext();
            ctx.Configuration.LazyLoadingEnabled = carregamentoLento;
            return ctx;
        }

        public static IServiceFactory CriarServiceFactory()
        {
            var settings = CreateDbSettings();
            // Each call builds a new factory, with new settings, tagged with the Mobile origin.
            return new ServiceFactory(Logger, settings) { OrigemOperacao = global::Consumer.ServiceAbstractions.Services.All.OrigemOperacao.Mobile };
        }

        public static IServiceFactory CriarServiceFactory(DbAccessSettings dbSettings)
        {
            return new ServiceFactory(Logger, dbSettings) { OrigemOperacao = global::Consumer.ServiceAbstractions.Services.All.OrigemOperacao.Mobile };
        }
        public static ServiceCreator CriarServiceCreator()
        {
            var ctx = CriarContexto();
            return new ServiceCreator(Logger, ctx);
        }

        public static ServiceCreator CriarServiceCreator(ConsumerContext ctx)
        {
            return new ServiceCreator(Logger, ctx);
        }


        internal static void PrepareLogger(string logpath)
        {
            logPath = logpath;
        }


    }

    public static class CodeExtensions
    {
        /// <summary>
        /// Picks the text to show: the first error message if it is non-empty, otherwise the title
        /// when it is not null, otherwise the response's own Message. Example: with no errors and
        /// the title "Falha", the result is "Falha"; an empty title is not null, so it is returned
        /// as is.
        /// </summary>
        public static string CreateMessageToView(this global::Consumer.CommonObjects.Responses.IExecutionResponse self, string title)
        {
            var errors = self.ErrorMessages.FirstOrDefault();
            if (!string.IsNullOrEmpty(errors))
            {
                return errors;
            }

            if (title != null)
            {
                errors = title;
            }
            else
            {
                errors = self.Message;
            }

            return errors;
        }
    }

}
