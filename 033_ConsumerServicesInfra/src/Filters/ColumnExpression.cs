/*
 * Holds a column name, a typed value and a predicate expression over TExpression for building
 * filters; the value is settable only by the class and its subclasses.
 */
using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Filters
{
    public class ColumnExpression<TExpression, TValue>
        where TExpression : class
    {
        protected TValue Value { get; set; }
        public string ColumnName { get; set; }
        public Expression<Func<TExpression, bool>> Expression { get; set; }

        public ColumnExpression(string columnName, TValue value)
        {
            ColumnName = columnName;
            Value = value;
        }
    }
}
