/*
 * Holds the database objects one service run works with: an EF `ConsumerContext` wrapped in `Unit`
 * and a Firebird command unit in `CmdUnit`, both built from one connection string. `Prepare` opens
 * the context connection if it is closed and records that, so `Dispose` closes only a connection
 * opened this way or by a refresh. `Disconnect` and `RefreshConnecion` do nothing while
 * `AllowDisconnect` is false or `Unit` reports an open transaction.
 */
using System;
using System.Data;
using System.Data.Entity;

using Consumer.Abstractions.Data.V2;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services;
using Consumer.Utils.Extensions.Logging;

using FirebirdSql.Data.FirebirdClient;

using CALVONO.Common.Data.EF;
using CALVONO.Consumer.Data;
using CALVONO.Consumer.Data.Context;

namespace Consumer.Services.Infra
{
    public class UnitOptions : IUnitOptions
    {
        private readonly ConsumerContext db;
        /// <summary>
        /// Set when this class opens or refreshes the connection, and read by `Dispose` to decide
        /// whether to close it.
        /// </summary>
        private bool manualdisconnect;
        private IContextManager contextManager;

        public IConsumerUnitOfWork Unit { get; set; }
        public IConsumerCmdUnitOfWork CmdUnit { get; set; }
        public ILogger Logger { get; set; }
        public DbAccessSettings DbSettings { get; private set; }

        public bool AllowDisconnect { get; private set; } = true;

        public UnitOptions(DbAccessSettings dbSettings)
        {
            // An empty connection string is rejected before any context is built. A null
            // `dbSettings` also fails here when its property is read.
            if (string.IsNullOrEmpty(dbSettings.ConnectionString))
                throw new NullReferenceException("Conexão nula");
            DbSettings = dbSettings;

            // With no provider name, the context is built from the connection string alone.
            // Otherwise the given provider is passed as well.
            if (string.IsNullOrEmpty(dbSettings.ProviderName))
                db = new ConsumerContext(DbSettings.ConnectionString);
            else
                db = new ConsumerContext(DbSettings.ConnectionString, DbSettings.ProviderName);


            // When `WriteLog` is on, EF writes the SQL it generates to the console.
            if (DbSettings.WriteLog)
                db.Database.Log = Console.Write;

            Unit = new ConsumerUnitOfWork(db);
            // The command unit gets only the connection string, not `db` or its connection.
            CmdUnit = new ConsumerUnitOfWorkCmd<FbConnection>(DbSettings.ConnectionString);
            contextManager = new FbContextManager();
        }

        public void Prepare()
        {
            if (db.Database.Connection.State == ConnectionState.Closed)
            {
                db.Database.Connection.Open();
                manualdisconnect = true;
            }
        }

        public bool Disconnect()
        {
            bool ret = false;

            if (!AllowDisconnect)
                return ret;

            // Closing during an open transaction is refused, and false is returned, like when
            // disconnecting is not allowed.
            if (Unit.TransactionExists)
                return ret;
            try
            {
                db.Database.Connection.Close();
                ret = true;
            }
            catch(Exception ex)
            {
                // A failed close is logged and reported as false rather than thrown.
                Logger?.WriteException(ex);
            }
            return ret;
        }

        public bool RefreshConnecion()
        {
            if (!AllowDisconnect)
                return false;

            if (Unit.TransactionExists)
                return false;

            // `FbContextManager` does the actual refresh. Only a successful refresh marks the
            // connection for closing on `Dispose`.
            bool ret = contextManager.RefreshConnection(db);
            if (ret)
                manualdisconnect = true;

            return ret;
        }

        public void Dispose()
        {
            if (manualdisconnect)
            {
                try
                {
                    Disconnect();
                }
                catch (Exception ex)
                {
                    Logger?.WriteException(ex);
                }
            }
        }
    }
}
