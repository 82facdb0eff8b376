using System;
using System.Data.Entity;

namespace CALVONO.Common.Data.EF.Patterns.V2
{
    /// <summary>
    /// Represents a entity framework repository.
    /// </summary>
    /// <typeparam name="TContext">EntityFramework implementation type of <see cref="DbContext"/>.</typeparam>
    public class EFRepository<TContext> : IDisposable where TContext : DbContext
    {
        /// <summary>
        /// Shared context; disposing this repository disposes it, which affects any other holder of
        /// the same instance.
        /// </summary>
        protected readonly TContext Db;

        /// <summary>
        /// Initializes a new instance of the <see cref="EFRepository{TContext}"/> class.
        /// </summary>
        /// <param name="context">
        /// The instance of <see cref="TContext"/>,
        /// made available by dependency injection.
        /// </param>
        public EFRepository(TContext context)
        {
            Db = context;
        }

        public void Dispose()
        {
            // A null context is tolerated here.
            this.Db?.Dispose();
        }
    }
}
