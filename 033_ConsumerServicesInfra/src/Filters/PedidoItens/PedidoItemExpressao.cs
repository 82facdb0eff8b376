/*
 * Turns a filter item into a LINQ predicate over ITENSPEDIDO rows, with one method for each
 * filterable field. Each method compares that field against the item's value using the item's
 * operator. CriarCodigo and CriarCodigoPedido read an integer value, and CriarExcluidoEm reads a
 * date-time value tested against DATADELETE. Only the six comparison operators are handled; any
 * other operator yields null, so callers must check the result before combining or applying it.
 */
using Consumer.Abstractions.Data.Filters;
using Consumer.Common.Filters.Values;
using CALVONO.Consumer.Data.Entities;

using System;
using System.Linq.Expressions;

namespace Consumer.Services.Infra.Filters.PedidoItens
{
    public class PedidoItemExpressao
    {
        /// <summary>
        /// Example: Operator MoreThan with Value 10 gives r =&gt; r.CODIGO &gt; 10. An unhandled
        /// operator leaves expressao null, and that null is returned.
        /// </summary>
        public Expression<Func<ITENSPEDIDO, bool>> CriarCodigo(IFilterItem filtro)
        {
            Expression<Func<ITENSPEDIDO, bool>> expressao = null;
            // The explicit cast throws InvalidCastException when filtro is not an Int32FilterItem.
            // A null filtro passes the cast and fails on .Value instead.
            int? valor = ((Int32FilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.Equal:
                    // valor is captured by the lambda, so the expression holds the filter's value
                    // and no longer needs the filter item.
                    expressao = r => r.CODIGO == valor;
                    break;
                case FilterOperators.NotEqual:
                    expressao = r => r.CODIGO != valor;
                    break;
                case FilterOperators.LessThan:
                    // valor is int?, so the comparison is lifted: under C# semantics a null valor
                    // makes the ordering operators false for every row.
                    expressao = r => r.CODIGO < valor;
                    break;
                case FilterOperators.LessThanOrEqual:
                    expressao = r => r.CODIGO <= valor;
                    break;
                case FilterOperators.MoreThan:
                    expressao = r => r.CODIGO > valor;
                    break;
                case FilterOperators.MoreThanOrEqual:
                    expressao = r => r.CODIGO >= valor;
                    break;
            }

            return expressao;
        }
        public Expression<Func<ITENSPEDIDO, bool>> CriarCodigoPedido(IFilterItem filtro)
        {
            Expression<Func<ITENSPEDIDO, bool>> expressao = null;
            // CriarCodigoPedido follows the same cast rule and operator mapping as CriarCodigo,
            // applied to CODIGOPEDIDO.
            int? valor = ((Int32FilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.Equal:
                    expressao = r => r.CODIGOPEDIDO == valor;
                    break;
                case FilterOperators.NotEqual:
                    expressao = r => r.CODIGOPEDIDO != valor;
                    break;
                case FilterOperators.LessThan:
                    expressao = r => r.CODIGOPEDIDO < valor;
                    break;
                case FilterOperators.LessThanOrEqual:
                    expressao = r => r.CODIGOPEDIDO <= valor;
                    break;
                case FilterOperators.MoreThan:
                    expressao = r => r.CODIGOPEDIDO > valor;
                    break;
                case FilterOperators.MoreThanOrEqual:
                    expressao = r => r.CODIGOPEDIDO >= valor;
                    break;
            }

            return expressao;
        }
        public Expression<Func<ITENSPEDIDO, bool>> CriarExcluidoEm(IFilterItem filtro)
        {
            Expression<Func<ITENSPEDIDO, bool>> expressao = null;
            // This cast throws when the filter item is not a DateTimeFilterItem, for example when
            // an integer item is sent for this field.
            DateTime? valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.Equal:
                    // Equal compares the full date-time value, so it matches only that exact
                    // instant, not the whole day.
                    expressao = r => r.DATADELETE == valor;
                    break;
                case FilterOperators.NotEqual:
                    expressao = r => r.DATADELETE != valor;
                    break;
                case FilterOperators.LessThan:
                    expressao = r => r.DATADELETE < valor;
                    break;
                case FilterOperators.LessThanOrEqual:
                    expressao = r => r.DATADELETE <= valor;
                    break;
                case FilterOperators.MoreThan:
                    expressao = r => r.DATADELETE > valor;
                    break;
                case FilterOperators.MoreThanOrEqual:
                    expressao = r => r.DATADELETE >= valor;
                    break;
            }

            return expressao;
        }
    }
}
