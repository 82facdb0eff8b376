/*
 * Supplies the base query machinery for entity repositories. It keeps a DbSet and an IQueryable
 * for one entity type taken from the context. GetQuery turns select options into a query with
 * tracking and eager loading applied. EFSelectOptions carries those options; by default tracking
 * is off and both include lists are empty. GetFirst and List run queries built this way, and
 * SaveChanges forwards to the context for derived repositories.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using Consumer.Abstractions.Data.V2.Repositories;
using CALVONO.Common.Extensions;

namespace CALVONO.Common.Data.EF.Patterns.V2.Repositories
{
    public class EFSelectOptions<TEntity> : ISelectOptions
    {
        public bool TrackEntity { get; set; }

        public List<Expression<Func<TEntity, object>>> Includes { get; set; } = new List<Expression<Func<TEntity, object>>>();

        public List<string> IncludeProperties { get; set; } = new List<string>();

        public EFSelectOptions() { }

        public EFSelectOptions(bool track) : this()
        {
            TrackEntity = track;
        }
    }

    public abstract class EFEntityRepository<TEntity, TContext> : EFRepository<TContext>, IEntityRepository<TEntity>
        where TEntity : class, new()
        where TContext : DbContext
    {
        protected DbSet<TEntity> dbSet;
        protected IQueryable<TEntity> query;

        public EFEntityRepository(TContext context) : base(context)
        {
            // Initialize is virtual and called from this constructor, so an override runs before
            // the derived class's constructor body.
            Initialize();
        }

        protected virtual void Initialize()
        {
            dbSet = Db.Set<TEntity>();
            query = dbSet.AsQueryable();
        }

        protected DbQuery<TEntity> GetQuery(ISelectOptions options)
        {
            DbQuery<TEntity> query = dbSet;

            if (options != null)
            {
                // Options of any other type are ignored and the plain tracked DbSet is returned.
                if (!(options is EFSelectOptions<TEntity> opts))
                    return query;

                // Tracking is off unless requested, and string includes are applied before
                // expression includes.
                if (!opts.TrackEntity)
                    query = query.AsNoTracking();

                foreach (var inc in opts.IncludeProperties)
                    query = query.Include(inc);

                if (opts.Includes.Count() > 0)
                {
                    foreach (var inc in opts.Includes)
                        query = (DbQuery<TEntity>)query.Include(inc);
                }
            }

            return query;
        }

        public virtual TEntity GetFirst(ISelectOptions options)
        {
            /* Define options */
            var opts = EFParamHelper.ConvertOrNewOption<TEntity>(options);
            // Receives the caller's options, so includes and tracking are applied.
            var result = GetQuery(opts).FirstOrDefault();

            // With null options a fresh EFSelectOptions has TrackEntity false, so the query is
            // untracked and no reload occurs.
            if (opts.TrackEntity)
                Db.RefreshEntity(result);

            return result;
        }

        public virtual IEnumerable<TEntity> List()
        {
            var result = GetQuery(null);

            return result.ToList();
        }

        protected int SaveChanges()
        {
            return Db.SaveChanges();
        }
    }
}
