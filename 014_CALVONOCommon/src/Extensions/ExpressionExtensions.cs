/*
 * Combines boolean predicate expression trees into one lambda. Compose maps the second lambda's
 * parameters to the first's by position, rewrites the second body with ParameterRebinder, and
 * joins both bodies under the first lambda's parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CALVONO.Common.Extensions
{
    public static class ExpressionExtensions
    {
        /// <summary>
        /// The second lambda must have at least as many parameters as the first, because they are
        /// paired by index.
        /// </summary>
        public static Expression<T> Compose<T>(this Expression<T> first, Expression<T> second, Func<Expression, Expression, Expression> merge)
        {
            // build parameter map (from parameters of second to parameters of first)
            var map = first.Parameters
                        .Select((f, i) => new { f, s = second.Parameters[i] })
                        .ToDictionary(p => p.s, p => p.f);

            // replace parameters in the second lambda expression with parameters from the first
            var secondBody = ParameterRebinder.ReplaceParameters(map, second.Body);

            // apply composition of lambda expression bodies to parameters from the first expression 
            return Expression.Lambda<T>(merge(first.Body, secondBody), first.Parameters);
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            // Expression.And on bools evaluates both sides, unlike AndAlso. A null first returns
            // second unchanged, which lets a caller start from null and chain calls.
            return first == null ? second : first.Compose(second, Expression.And);
        }

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            return first == null ? second : first.Compose(second, Expression.Or);
        }
    }

    /// <summary>
    /// An expression visitor that swaps parameter nodes using the map, matched by reference. All
    /// other nodes are visited normally.
    /// </summary>
    public class ParameterRebinder : ExpressionVisitor
    {
        private readonly Dictionary<ParameterExpression, ParameterExpression> map;

        public ParameterRebinder(Dictionary<ParameterExpression, ParameterExpression> map)
        {
            // A null map leaves every parameter as it is.
            this.map = map ?? new Dictionary<ParameterExpression, ParameterExpression>();
        }

        public static Expression ReplaceParameters(Dictionary<ParameterExpression, ParameterExpression> map, Expression exp)
        {
            return new ParameterRebinder(map).Visit(exp);
        }

        protected override Expression VisitParameter(ParameterExpression p)
        {
            if (map.TryGetValue(p, out var replacement))
            {
                p = replacement;
            }

            return base.VisitParameter(p);
        }
    }
}
