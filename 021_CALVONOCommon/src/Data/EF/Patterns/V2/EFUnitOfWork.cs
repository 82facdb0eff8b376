/*
 * Wraps one DbContext with at most one explicit database transaction at a time, and disposes that
 * context when it is disposed. StartTransaction opens the transaction and returns a fresh GUID
 * string as a token. CommitTransaction and RollbackTransaction act only when given that same token
 * while the transaction is open. A caller who asks while a transaction is already open gets null,
 * so its later commit or rollback does nothing and only the first caller ends the transaction.
 */
using System;
using System.Data.Entity;
using Consumer.Abstractions.Data.V2;

namespace CALVONO.Common.Data.EF.Patterns.V2
{
    public class EFUnitOfWork<TContext> : IUnitOfWork where TContext : DbContext
    {
        private bool _disposed;

        private readonly TContext _context;
        public TContext Context { get { return _context; } }

        DbContextTransaction _objTran;
        Guid tranId;

        public bool TransactionExists { get; private set; }

        public EFUnitOfWork(TContext context)
        {
            _context = context;
        }

        public string StartTransaction()
        {
            string retVal = null;

            if (!TransactionExists)
            {
                _objTran = _context.Database.BeginTransaction();
                TransactionExists = true;
                tranId = Guid.NewGuid();
                retVal = tranId.ToString();
            }

            return retVal;
        }

        public void CommitTransaction(string id)
        {
            if (String.IsNullOrEmpty(id))
                return;

            if (TransactionExists && tranId.ToString() == id)
            {
                _objTran.Commit();
                TransactionExists = false;
            }
        }

        public void RollbackTransaction(string id)
        {
            if (String.IsNullOrEmpty(id))
                return;

            if (TransactionExists && tranId.ToString() == id)
            {
                _objTran.Rollback();
                _objTran.Dispose();
                TransactionExists = false;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Disposing the unit of work disposes the shared context, so anything else
                    // holding that context can no longer use it afterwards.
                    _context.Dispose();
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
