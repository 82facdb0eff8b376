/*
 * Generic EF6 data access for one entity type. Every write calls SaveChanges at once, and because
 * the context is shared, that call also commits changes pending from other repositories on it.
 * Queries return IQueryable over the set, so they run only when enumerated. Dispose does nothing,
 * leaving the context to whoever created it.
 */
using CALVONO.Consumer.Data.Context;
using DeliveryIntegration.Domain.Interfaces.Repositories;
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DeliveryIntegration.Data.Repositories
{
    /// <summary>
    /// Repositório EF6 sobre o ConsumerContext compartilhado pela fábrica; cada escrita é gravada na hora.
    /// </summary>
    public class BaseRepositorio<TEntity> : IBaseRepositorio<TEntity> where TEntity : class
    {
        protected readonly ConsumerContext _context;
        protected DbSet<TEntity> Set => _context.Set<TEntity>();

        public BaseRepositorio(ConsumerContext context)
        {
            _context = context;
        }

        public TEntity Insert(TEntity obj)
        {
            Set.Add(obj);
            _context.SaveChanges();
            return obj;
        }

        public TEntity AddOrUpdate(TEntity obj)
        {
            Set.AddOrUpdate(obj);
            _context.SaveChanges();
            return obj;
        }

        public TEntity Update(TEntity obj)
        {
            var entry = _context.Entry(obj);
            if (entry.State == EntityState.Detached)
                Set.Attach(obj);
            // Modified marks every property as changed, so the UPDATE writes all columns,
            // including those left null on obj.
            entry.State = EntityState.Modified;
            _context.SaveChanges();
            return obj;
        }

        public async Task<bool> Delete(int id)
        {
            var obj = Select(id);
            if (obj == null)
                return false;
            Set.Remove(obj);
            // True only if at least one row was written.
            return await _context.SaveChangesAsync() > 0;
        }

        public TEntity Select(int id)
        {
            // A chave pode ser short (DELIVERYHUBPROVIDER), e Find exige o tipo exato.
            var chave = ((IObjectContextAdapter)_context).ObjectContext.CreateObjectSet<TEntity>().EntitySet.ElementType.KeyMembers[0].Name;
            // Find needs the key in its exact CLR type, so id 5 on a short key becomes (short)5.
            // An id out of range for that type throws OverflowException.
            return Set.Find(Convert.ChangeType(id, typeof(TEntity).GetProperty(chave).PropertyType));
        }

        public IQueryable<TEntity> SelectAll() => Set;

        public TEntity Search(Expression<Func<TEntity, bool>> predicado) => Set.FirstOrDefault(predicado);

        public IQueryable<TEntity> SearchAll(Expression<Func<TEntity, bool>> predicado) => Set.Where(predicado);

        public TEntity SelectFirstOrDeFault(Expression<Func<TEntity, bool>> predicado) => Set.FirstOrDefault(predicado);

        public bool DeleteAll(Expression<Func<TEntity, bool>> predicado)
        {
            // Matching rows are loaded and then removed; the result is true even when none
            // matched.
            Set.RemoveRange(Set.Where(predicado));
            _context.SaveChanges();
            return true;
        }

        public TEntity Refresh(TEntity obj)
        {
            // Reload overwrites obj with the database row, dropping any unsaved edits to it.
            _context.Entry(obj).Reload();
            return obj;
        }

        public void Dispose()
        {
        }
    }
}
