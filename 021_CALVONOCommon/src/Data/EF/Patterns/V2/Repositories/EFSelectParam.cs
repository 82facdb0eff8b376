/*
 * Extends the filter parameter with paging and ordering; a null Skip or Take is not applied, and
 * Order receives the query and returns it ordered.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.V2.Repositories;

namespace CALVONO.Common.Data.EF.Patterns.V2.Repositories
{
    public class EFSelectParam<TEntity> : EFFilterParam<TEntity>, ISelectParam
    {
        public int? Skip { get; set; }

        public int? Take { get; set; }

        public Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> Order { get; set; }
    }
}
