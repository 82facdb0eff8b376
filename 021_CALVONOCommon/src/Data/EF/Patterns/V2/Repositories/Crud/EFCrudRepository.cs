/*
 * Adds key-based lookup, filtered selection, counting and immediate-save writes on top of the
 * entity repository's DbSet and query helpers. Subclasses supply GetExpression, which turns a key
 * into the predicate used by every Find overload and by Remove. Query methods convert their filter
 * or select parameters through EFParamHelper and build a query with GetQuery for tracking and
 * includes. They then apply filter, order, skip and take before running it. Add, Modify and Remove
 * call SaveChanges at once and return its result or the new key.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Common.Extensions;

namespace CALVONO.Common.Data.EF.Patterns.V2.Repositories.Crud
{
    public abstract class EFCrudRepository<TEntity, TKey, TContext> : EFEntityRepository<TEntity, TContext>, ICrudRepository<TEntity, TKey>
        where TEntity : class, new()
        where TContext : DbContext
    {

        public Func<TEntity, bool> NewCondition { get; set; }

        public EFCrudRepository(TContext context) : base(context)
        {
        }

        /// <summary>
        /// Must return a predicate that matches the entity with the given key; each Find overload
        /// and Remove keep only the first match.
        /// </summary>
        protected abstract Expression<Func<TEntity, bool>> GetExpression(TKey id);

        /// <summary>
        /// Queries the tracked DbSet and then reloads the found entity from the database, so
        /// unsaved edits the context already holds for that entity are replaced by stored values.
        /// </summary>
        public virtual TEntity Find(TKey id)
        {
            var expression = GetExpression(id);
            var result = dbSet.Where(expression).FirstOrDefault();

            if (result != null)
                Db.RefreshEntity(result);

            return result;
        }

        public virtual TEntity Find(TKey id, bool trackEntity)
        {
            TEntity result;

            var expression = GetExpression(id);

            // Uses the query field rather than GetQuery and never reloads, so a tracked result may
            // carry in-memory values the context already held.
            if (trackEntity)
                result = query.Where(expression).FirstOrDefault();
            else
                result = query.AsNoTracking().Where(expression).FirstOrDefault();

            return result;
        }

        public virtual TEntity Find(TKey id, ISelectOptions options)
        {
            var opts = EFParamHelper.ConvertOrNewOption<TEntity>(options);

            var expression = GetExpression(id);

            // GetQuery gets the raw options while opts decides the reload; with null options
            // GetQuery returns the tracked DbSet, but opts defaults to TrackEntity false, so no
            // reload happens.
            var result = GetQuery(options).Where(expression).FirstOrDefault();

            if (opts.TrackEntity)
                Db.RefreshEntity(result);

            return result;
        }

        public virtual TEntity FindFirst(IFilterParam param)
        {
            var parameter = EFParamHelper.ConvertOrNewFilter<TEntity>(param);

            IQueryable<TEntity> result = GetQuery(parameter.SelectOptions);

            if (parameter.Filter != null)
                result = result.Where(parameter.Filter);

            var obj = result.FirstOrDefault();

            if (parameter.SelectOptions.TrackEntity)
                Db.RefreshEntity(obj);

            return obj;
        }

        public virtual IEnumerable<TEntity> Select(ISelectParam param)
        {
            EFSelectParam<TEntity> parameter = EFParamHelper.ConvertOrNewSelect<TEntity>(param);

            IQueryable<TEntity> result = GetQuery(parameter.SelectOptions);

            if (parameter.Filter != null)
                result = result.Where(parameter.Filter);

            /* ORDER */
            if (parameter.Order != null)
            {
                // Skip and Take are applied after ordering, so Skip 20 with Take 10 returns rows
                // 21 to 30 of the ordered result; EF6 needs an ordering before Skip, so Skip is
                // expected together with Order.
                result = parameter.Order(result);
            }

            /* Skip */
            if (parameter.Skip != null)
                result = result.Skip(parameter.Skip.Value);

            /* Take */
            if (parameter.Take != null)
                result = result.Take(parameter.Take.Value);

            return result.ToList();
        }

        public virtual async Task<IEnumerable<TEntity>> SelectAsync(ISelectParam param)
        {
            EFSelectParam<TEntity> parameter = EFParamHelper.ConvertOrNewSelect<TEntity>(param);

            IQueryable<TEntity> result = GetQuery(parameter.SelectOptions);

            if (parameter.Filter != null)
                result = result.Where(parameter.Filter);

            /* ORDER */
            if (parameter.Order != null)
            {
                result = parameter.Order(result);
            }

            /* Skip */
            if (parameter.Skip != null)
                result = result.Skip(parameter.Skip.Value);

            /* Take */
            if (parameter.Take != null)
                result = result.Take(parameter.Take.Value);

            return await result.ToListAsync();
        }

        public virtual int Count(IFilterParam param)
        {
            var parameter = EFParamHelper.ConvertOrNewFilter<TEntity>(param);

            IQueryable<TEntity> result = GetQuery(parameter.SelectOptions);

            if (parameter.Filter != null)
                result = result.Where(parameter.Filter);

            return result.Count();
        }

        public virtual bool Exists(IFilterParam param)
        {
            var parameter = EFParamHelper.ConvertOrNewFilter<TEntity>(param);

            IQueryable<TEntity> result = GetQuery(parameter.SelectOptions);

            if (parameter.Filter != null)
                result = result.Where(parameter.Filter);

            return result.Any();
        }

        public virtual TKey Add(TEntity entity)
        {
            var result = dbSet.Add(entity);

            SaveChanges();

            // The key is read from the entity only after SaveChanges has run.
            return result.GetKeyValue<TKey>();
        }

        public virtual int Modify(TEntity entity)
        {
            // Marks every property as modified, so the update writes all columns from the given
            // entity even if only some changed.
            Db.Entry(entity).State = EntityState.Modified;
            return SaveChanges();
        }

        public virtual int Remove(TKey id)
        {
            var expression = GetExpression(id);
            var entity = this.dbSet.Where(expression).FirstOrDefault();

            // A key with no matching row raises KeyNotFoundException instead of returning zero.
            if(entity == null)
                throw new KeyNotFoundException();
            
            dbSet.Remove(entity);

            return SaveChanges();
        }
    }
}
