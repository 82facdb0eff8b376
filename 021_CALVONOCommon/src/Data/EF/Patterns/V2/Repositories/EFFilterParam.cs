/*
 * Defines the filter parameter object and the helpers that turn the abstract option and parameter
 * interfaces into their Entity Framework forms. Each helper returns the argument itself when it
 * already has the expected generic type. It builds a default object when the argument is null and
 * throws ArgumentException for any other type. The repositories call these helpers first, so a
 * caller must pass objects created for the same entity type.
 */
using System;
using System.Linq.Expressions;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.V2.Repositories;

namespace CALVONO.Common.Data.EF.Patterns.V2.Repositories
{
    public class EFFilterParam<TEntity> : IFilterParam
    {
        public EFSelectOptions<TEntity> SelectOptions { get; set; }
        
        public Expression<Func<TEntity, bool>> Filter { get; set; }

        public EFFilterParam()
        {
            // SelectOptions starts as untracked options with no includes, so a default-constructed
            // filter has options ready to read.
            SelectOptions = new EFSelectOptions<TEntity>();
        }
    }

    public static class EFParamHelper
    {
        public static EFSelectOptions<TEntity> ConvertOrNewOption<TEntity>(ISelectOptions options)
        {
            if (options != null)
            {
                if (options is EFSelectOptions<TEntity> opts)
                    return opts;

                throw new ArgumentException("Tipo inválido", nameof(options));
            }
            else
                return new EFSelectOptions<TEntity>();
        }

        public static EFFilterParam<TEntity> ConvertOrNewFilter<TEntity>(IFilterParam param)
        {
            if (param != null)
            {
                if (param is EFFilterParam<TEntity> filter)
                    return filter;

                throw new ArgumentException("Tipo inválido", nameof(param));
            }
            else
                return new EFFilterParam<TEntity>();
        }

        public static EFSelectParam<TEntity> ConvertOrNewSelect<TEntity>(ISelectParam selectParam)
        {
            if (selectParam != null)
            {
                if (selectParam is EFSelectParam<TEntity> select)
                    return select;

                throw new ArgumentException("Tipo inválido", nameof(selectParam));
            }
            else
                return new EFSelectParam<TEntity>();
        }
    }
}
