/*
 * Generic repository contract for any reference-type entity, with int ids for Select and Delete
 * and LINQ predicates for searches and bulk delete. SelectAll and SearchAll return IQueryable, so
 * callers can add filters before enumerating. The contract is IDisposable, so each instance should
 * be disposed of by its owner.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IBaseRepositorio<TEntity> : IDisposable where TEntity : class
    {
        TEntity Insert(TEntity obj);
        TEntity AddOrUpdate(TEntity obj);
        TEntity Update(TEntity obj);
        Task<bool> Delete(int id);
        TEntity Select(int id);
        IQueryable<TEntity> SelectAll();
        TEntity Search(Expression<Func<TEntity, bool>> predicado);
        IQueryable<TEntity> SearchAll(Expression<Func<TEntity, bool>> predicado);
        TEntity SelectFirstOrDeFault(Expression<Func<TEntity, bool>> predicado);
        bool DeleteAll(Expression<Func<TEntity, bool>> predicado);
        TEntity Refresh(TEntity obj);
    }
}
