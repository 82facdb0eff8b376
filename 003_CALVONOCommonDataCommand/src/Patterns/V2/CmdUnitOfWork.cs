/*
 * Wraps one ADO.NET connection of type TConnection, built from the connection string, and runs
 * work under a single transaction on it. StartTransaction opens the connection if it is closed,
 * begins the transaction and returns a fresh GUID string as its id. Only that id passed to
 * CommitTransaction or RollbackTransaction ends the transaction and closes the connection. Dispose
 * releases the connection.
 */
using System;
using System.Data;
using Consumer.Abstractions.Data;

namespace CALVONO.Common.Data.Command.Patterns.V2
{
    public class CmdUnitOfWork<TConnection> : IUnitOfWork where TConnection : IDbConnection, new()
    {
        public string ConnectionString { get; private set; }
        public TConnection Connection { get; private set; }
        public bool TransactionExists { get; private set; }
        private bool _disposed;
        
        /// <summary>
        /// The current transaction and its id mean something only while TransactionExists is true.
        /// </summary>
        private IDbTransaction tran;
        private Guid tranId;

        public CmdUnitOfWork(string connectionString)
        {
            ConnectionString = connectionString;
            TConnection connection = new TConnection();
            connection.ConnectionString = connectionString;
            Connection = connection;
        }
        
        public string StartTransaction()
        {
            // Stays null when a transaction is already open, so only the first caller gets an id
            // that can end it; a later caller passing that null back to commit or rollback does
            // nothing.
            string response = null;
            if (!TransactionExists)
            {
                if (Connection.State == ConnectionState.Closed)
                {
                    Connection.Open();
                }
                tran = Connection.BeginTransaction();
                TransactionExists = true;
                tranId = Guid.NewGuid();
                response = tranId.ToString();
            }
            
            return response;
        }

        public void CommitTransaction(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            
            // An id from an earlier, finished transaction no longer matches, because each start
            // draws a new GUID.
            if (TransactionExists && tranId.ToString() == id)
            {
                tran.Commit();
                TransactionExists = false;
                Connection.Close();
            }
        }

        public void RollbackTransaction(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            
            if (TransactionExists && tranId.ToString() == id)
            {
                tran.Rollback();
                tran.Dispose();
                TransactionExists = false;
                Connection.Close();
            }
        }
        
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The connection is disposed only on the explicit Dispose path; a repeated call
                // does nothing because _disposed is already true.
                if (disposing)
                {
                    Connection.Dispose();
                }
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);            
        }
    }
}
