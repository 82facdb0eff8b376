/*
 * Provides a generic repository over one DbSet that stages adds, updates and deletes in the
 * context without saving them; saving is left to whoever owns the context, such as EFUnitOfWork.
 * It can be built from a context directly, or from a unit of work, in which case it shares that
 * unit's context. Merge uses the caller-supplied NewCondition predicate to choose between add and
 * modify. The read methods look entities up by key or run filtered, sorted and eager-loading
 * queries that are turned into lists.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Consumer.Abstractions.Data;
using CALVONO.Common.EF.Patterns;

namespace CALVONO.Common.EF.Patterns
{
    public class EFRepository<TEntity> : IRepository<TEntity> where TEntity : class, new() {
        protected DbSet<TEntity> Set { get; private set; }
        protected DbContext Context { get; private set; }
        public Func<TEntity, bool> NewCondition { get; set; }

        public EFRepository(DbContext context)
        {
            Context = context;
            // With a null context Set stays null, but Initialize still runs.
            if (context != null)
                Set = context.Set<TEntity>();
            
            Initialize();
        }

        public EFRepository(EFUnitOfWork uow) : this(uow.Context)
        {
           
        }

        protected virtual void Initialize()
        {
        }

        public virtual TEntity CreateNew()
        {
            return Activator.CreateInstance<TEntity>();
        }

        public virtual void Add(TEntity entity)
        {
            Set.Add(entity);
        }

        public virtual void AddRange(IEnumerable<TEntity> entities)
        {
            Set.AddRange(entities);
        }

        public virtual void Modify(TEntity entity)
        {
            Context.Entry(entity).State = EntityState.Modified;
        }

        public virtual void Remove(object Id)
        {
            // Looks the entity up by key first, because DbSet.Remove needs the entity instance
            // rather than its key.
            var entity = Set.Find(Id);
            Remove(entity);
        }

        public virtual void Remove(TEntity entity)
        {
            Set.Remove(entity);
        }

        public virtual void RemoveRange(IEnumerable<object> ids)
        {
            foreach (var item in ids)
                Remove(item);
        }

        public virtual void RemoveRange(IEnumerable<TEntity> entities)
        {
            Set.RemoveRange(entities);
        }

        public virtual void Merge(TEntity model)
        {
            if (NewCondition == null)
                throw new NullReferenceException(string.Format("{0} não definida.", nameof(NewCondition)));

            // NewCondition decides the path: true stages an insert and false marks the entity
            // modified. For example, a predicate testing for a zero key would insert an entity
            // with key 0 and update one with key 5.
            if (NewCondition(model))        // Add
                Add(model);
            else			// Modifica
                Modify(model);
        }

        public TEntity First()
        {
            // Change detection is switched off around the lookup so the context skips scanning
            // tracked entities, then set back to true afterwards rather than to its earlier value.
            Context.Configuration.AutoDetectChangesEnabled = false;
            var result = Set.FirstOrDefault();
            Context.Configuration.AutoDetectChangesEnabled = true;

            return result;
        }

        public TEntity Find(object id)
        {
            Context.Configuration.AutoDetectChangesEnabled = false;
            var result = Set.Find(id);
            Context.Configuration.AutoDetectChangesEnabled = true;

            return result;
        }

        public TEntity FindOrNew(object id)
        {
            TEntity result;
            // Both a null id and a key with no row yield a fresh unsaved instance from CreateNew.
            if (id == null)
                return CreateNew();

            result = Find(id);
            if (result == null)
                result = CreateNew();

            return result;
        }

        public IEnumerable<TEntity> GetAll()
        {
            return Set.ToList();
        }

        public IEnumerable<TEntity> GetAll<TProperty>(Expression<Func<TEntity, TProperty>> include)
        {
            var result = Set.Include(include);
            return result.ToList();
        }

        public IEnumerable<TEntity> Search(Expression<Func<TEntity, bool>> predicate)
        {
            var result = Set.Where(predicate);

            return result.ToList();
        }

        public IEnumerable<TEntity> Search<TProperty>(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TProperty>> sort)
        {
            return Search<TProperty>(predicate, sort, null);
        }

        /// <summary>
        /// Sort and include share the TProperty type argument, so both expressions must select
        /// properties of the same type; the sort is always ascending.
        /// </summary>
        public IEnumerable<TEntity> Search<TProperty>(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, TProperty>> sort, Expression<Func<TEntity, TProperty>> include)
        {
            var result = Set.Where(predicate);

            if (sort != null)
                result = result.OrderBy(sort);

            if(include != null)
                result = result.Include(include);

            return result.ToList();
        }
    }
}
