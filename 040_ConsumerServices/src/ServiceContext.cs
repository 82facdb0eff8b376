/*
 * Base for services that work against a ConsumerContext. Each constructor with parameters stores
 * the logger and connection settings, attaches a context (built from a connection string or taken
 * as given), then calls Inicializar. A failure during that setup is logged with the connection
 * string, after OcultarSenha has removed its password entries, and then rethrown so the caller
 * still gets the original exception. The parameterless constructor leaves Db and DbSettings unset.
 * SrvCreator is filled only through SetServiceCreator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services;

namespace Consumer.Services
{
    using Consumer.ServiceAbstractions;
    using Consumer.Utils.Extensions.Logging;
    using CALVONO.Consumer.Data.Context;
    using System;

    public abstract class ServiceContext : ServiceBase
    {
        #region [ Propriedades ]

        public DbAccessSettings DbSettings { get; set; }

        /// <summary>
        /// Assigned by the constructors or from within this assembly; derived services such as
        /// DbService send their queries through it.
        /// </summary>
        public ConsumerContext Db { get; internal set; }

        public ServiceCreator SrvCreator { get; internal set; }

        public IServiceFactory SrvFactory { get; internal set; }

        #endregion

        #region [ Construtores ]

        public ServiceContext()
        {
        }

        public ServiceContext(ILogger logger, string connectionString)
        {
            this.Logger = logger;
            // Database-access logging is switched off for settings built here, and the connection
            // string is the same one the context is created from.
            this.DbSettings = new DbAccessSettings { ConnectionString = connectionString, WriteLog = false };
            try
            {
                this.Db = new ConsumerContext(connectionString);
                // Inicializar runs only after Db is assigned, so it already has a context to work
                // with.
                this.Inicializar();
            }
            catch (DataException ex)
            {
                this.WriteException(ex, "Construtor");
                this.WriteInfo(OcultarSenha(connectionString));
                throw;
            }
            catch (Exception ex)
            {
                this.WriteException(ex, "Construtor");
                this.WriteInfo(OcultarSenha(connectionString));
                throw;
            }
        }

        public ServiceContext(ILogger logger, ConsumerContext context)
        {
            this.Logger = logger;
            this.DbSettings = new DbAccessSettings { ConnectionString = context.Database.Connection.ConnectionString, WriteLog = false };
            this.Db = context;
            try
            {
                this.Inicializar();
            }
            catch (DataException ex)
            {
                this.WriteException(ex, "Construtor");
                // If any link is null, the name of the first missing one is logged instead of a
                // connection string. For example, a context whose Database.Connection is null logs
                // "Connection".
                var connectionString =
                    context == null ? "Context" :
                    context.Database == null ? "Database" :
                    context.Database.Connection == null ? "Connection" :
                    context.Database.Connection.ConnectionString == null ? "ConnectionString" :
                    context.Database.Connection.ConnectionString;
                this.WriteInfo(OcultarSenha(connectionString));
                throw;
            }
            catch (Exception ex)
            {
                this.WriteException(ex, "Construtor");
                var connectionString =
                    context == null ? "Context" :
                    context.Database == null ? "Database" :
                    context.Database.Connection == null ? "Connection" :
                    context.Database.Connection.ConnectionString == null ? "ConnectionString" :
                    context.Database.Connection.ConnectionString;
                this.WriteInfo(OcultarSenha(connectionString));
                throw;
            }
        }

        #endregion

        #region [ Métodos ]

        public void SetServiceCreator(ServiceCreator creator)
        {
            this.SrvCreator = creator;
        }

        private static string OcultarSenha(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return connectionString;
            try
            {
                // DbConnectionStringBuilder matches keys case-insensitively, so "PWD=x" and
                // "Password=x" are both dropped while the other pairs stay; removing an absent key
                // does nothing.
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                foreach (var key in new[] { "password", "pwd", "user password" })
                    builder.Remove(key);
                return builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                // A string the builder cannot parse is replaced by a fixed word, so none of it,
                // password included, reaches the log.
                return "ConnectionString";
            }
        }

        #endregion
    }
}
