/*
 * Coordinates saving and transactions for one DbContext, which it disposes when it is disposed.
 * SaveAsync saves pending changes and rethrows validation failures as plain exceptions carrying
 * the validation text. The token-free overload also rethrows update failures, carrying the
 * innermost error message. StartTransaction hands out a GUID token only when no transaction is
 * open, and CommitTransaction and RollbackTransaction act only for that token. RejectChanges
 * discards pending edits in the context without writing to the database.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Consumer.Abstractions.Data;
using CALVONO.Common.Extensions;

namespace CALVONO.Common.EF.Patterns
{
    public class EFUnitOfWork : IUnitOfWork, IDisposable
    {
        private bool _disposed;

        private readonly DbContext _context;
        public DbContext Context { get { return _context; } }

        DbContextTransaction _objTran;
        Guid tranId;

        public bool TransactionExists { get; private set; }

        public EFUnitOfWork(DbContext context)
        {
            _context = context;
        }

        public async Task<int> SaveAsync() {
            try
            {
                return await _context.SaveChangesAsync().ConfigureAwait(false);
            }
            catch (DbEntityValidationException ex)
            {
                // The true argument puts each property error on its own line, and the original
                // exception is kept as InnerException.
                throw new Exception(ex.GetValidationText(true), ex);
            }
            catch (DbUpdateException ex)
            {
                throw new Exception(ex.GetInnerMostException().Message, ex);
            }
        }

        public async Task<int> SaveAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Only validation failures are rewrapped here; a DbUpdateException reaches the
                // caller unchanged.
                return await _context.SaveChangesAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (DbEntityValidationException ex)
            {
                throw new Exception(ex.GetValidationText(true), ex);
            }
        }

        public string StartTransaction()
        {
            // Example: a first call returns a new GUID string, while a second call before commit
            // or rollback returns null and leaves the open transaction as it was.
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

            // Any other non-empty token, or a call after the transaction has ended, is ignored
            // without error.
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

        // This is for undoing changes to entities that have been edited.
        public void RejectChanges()
        {
            // Roll back only modified/edited/changed Entries which have 
            // some changes. 
            foreach (DbEntityEntry entry in _context.ChangeTracker.Entries().Where(e => e.State != EntityState.Unchanged))
            {
                // Reloading also sets a deleted or modified entry back to Unchanged, so it is no
                // longer pending for a later save.
                switch (entry.State)
                {
                    // Added entries are detached from the context.
                    case EntityState.Added:
                        entry.State = EntityState.Detached;
                        break;
                    // Deleted and modified entries are reloaded from the database.
                    case EntityState.Deleted:
                    case EntityState.Modified:
                        entry.Reload();
                        break;
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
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
