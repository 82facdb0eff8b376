/*
 * Turns one filter item into a LINQ expression predicate over PEDIDOS rows, with one builder
 * method per filterable field. Each method casts the item to the typed filter item its field needs
 * (Int32FilterItem, StringFilterItem or DateTimeFilterItem), reads Value, and switches on the
 * item's Operator to pick one comparison lambda. The methods share no state and can be called in
 * any order. Each returns an expression tree that the caller can hand to a query provider or
 * compile. An operator a method does not handle gives either null or a bare check that DELIVERY is
 * not null, depending on the method.
 */
using System;
using System.Linq.Expressions;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.Abstractions.Data.Filters;
using Consumer.Common.Filters.Values;

namespace Consumer.Services.Infra.Filters.Pedidos
{
    /// <summary>
    /// Holds no fields; every method depends only on its argument, so one instance can serve any
    /// number of filters.
    /// </summary>
    public class PedidoExpressao
    {
        /// <summary>
        /// Builds the predicate for CODIGO. Example: Operator IsGreaterThan with Value 100 returns
        /// r =&gt; r.CODIGO &gt; 100, while Operator Contains reaches default and returns null.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarCodigo(IFilterItem filtro)
        {
            // Starts as null so that an unmatched operator yields no predicate; callers must check
            // for null before combining or applying the result.
            Expression<Func<PEDIDOS, bool>> where = null;

            // This is a direct cast, so an item of any other runtime type throws
            // InvalidCastException here, before the operator is looked at. A null filtro fails
            // when Value is read.
            var valor = ((Int32FilterItem)filtro).Value;

            // Each case assigns a fresh lambda. The expression tree captures valor as a
            // closed-over variable, not as a literal.
            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = r => r.CODIGO == valor;
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = r => r.CODIGO != valor;
                    break;

                case FilterOperators.IsLessThan:
                    where = r => r.CODIGO < valor;
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = r => r.CODIGO <= valor;
                    break;

                case FilterOperators.IsGreaterThan:
                    where = r => r.CODIGO > valor;
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = r => r.CODIGO >= valor;
                    break;

                // Any operator outside the six comparisons, such as Contains, leaves where null.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Offers the same six comparisons as CriarCodigo, but against SENHA, which is compared
        /// with the integer Value. Example: EqualsTo with 42 returns r =&gt; r.SENHA == 42.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarCodigoPersonalizado(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = null;

            // As in the other integer builders, an item that is not an Int32FilterItem throws on
            // this cast.
            var valor = ((Int32FilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = r => r.SENHA == valor;
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = r => r.SENHA != valor;
                    break;

                case FilterOperators.IsLessThan:
                    where = r => r.SENHA < valor;
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = r => r.SENHA <= valor;
                    break;

                case FilterOperators.IsGreaterThan:
                    where = r => r.SENHA > valor;
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = r => r.SENHA >= valor;
                    break;

                // Unsupported operators return null here too.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for CODIGOCOLABORADOR. Example: IsLessThanOrEqualTo with 7 returns
        /// r =&gt; r.CODIGOCOLABORADOR &lt;= 7, which includes rows whose value is exactly 7.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarCodigoColaborador(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = null;

            var valor = ((Int32FilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = r => r.CODIGOCOLABORADOR == valor;
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = r => r.CODIGOCOLABORADOR != valor;
                    break;

                case FilterOperators.IsLessThan:
                    where = r => r.CODIGOCOLABORADOR < valor;
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = r => r.CODIGOCOLABORADOR <= valor;
                    break;

                case FilterOperators.IsGreaterThan:
                    where = r => r.CODIGOCOLABORADOR > valor;
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = r => r.CODIGOCOLABORADOR >= valor;
                    break;

                // Falls through with where still null, so an operator such as Contains gives no
                // predicate.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the string predicate for the contact name, reached through
        /// DELIVERY.CONTATOS.NOME. Only EqualsTo and Contains are handled.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarNomeCliente(IFilterItem filtro)
        {
            // Unlike the integer builders, this starts as a DELIVERY-not-null predicate. The
            // method returns it for any other operator: DoesNotEqualTo, for example, returns every
            // row that has a DELIVERY, whatever the name.
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            // An item that is not a StringFilterItem throws on this cast.
            var valor = ((StringFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                // The assignment replaces the initial predicate instead of adding to it. The
                // expression returned for EqualsTo therefore holds no DELIVERY null check of its
                // own.
                case FilterOperators.EqualsTo:
                    where = r => r.DELIVERY.CONTATOS.NOME == valor;
                    break;

                // The && short-circuits, so when the expression is compiled and run in memory,
                // Contains is never called on a null NOME; such rows just do not match. Example:
                // valor "ab" matches a name "cab" but not "AB", because string.Contains is
                // case-sensitive in memory.
                case FilterOperators.Contains:
                    where = r => r.DELIVERY.CONTATOS.NOME != null && r.DELIVERY.CONTATOS.NOME.Contains(valor);
                    break;

                // Returns the DELIVERY-not-null predicate set at the start.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.STATUS, supporting only EqualsTo and DoesNotEqualTo.
        /// Contains or any ordering operator falls through to the initial DELIVERY check.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarStatus(IFilterItem filtro)
        {
            // Same fallback as the other string builders: the predicate is never null.
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((StringFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                // Equality replaces the fallback, so the DELIVERY null check is not part of this
                // expression.
                case FilterOperators.EqualsTo:
                    where = r => r.DELIVERY.STATUS == valor;
                    break;

                // With C# string semantics, a row whose STATUS is null counts as not equal to a
                // non-null valor, so it matches when run in memory.
                case FilterOperators.DoesNotEqualTo:
                    where = r => r.DELIVERY.STATUS != valor;
                    break;

                // Returns the initial DELIVERY check.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.ENDERECO. It has the same shape as CriarNomeCliente:
        /// EqualsTo, Contains, and otherwise the DELIVERY check.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarLogradouro(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((StringFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = r => r.DELIVERY.ENDERECO == valor;
                    break;

                // The null guard on ENDERECO keeps Contains from running on a null string during
                // in-memory evaluation.
                case FilterOperators.Contains:
                    where = r => r.DELIVERY.ENDERECO != null && r.DELIVERY.ENDERECO.Contains(valor);
                    break;

                // Unsupported operators return the initial DELIVERY check.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.BAIRRO, in the same pattern as the other string
        /// fields.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarBairro(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((StringFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = r => r.DELIVERY.BAIRRO == valor;
                    break;

                // string.Contains with an empty valor returns true. In memory, Contains with ""
                // therefore matches every row whose BAIRRO is not null.
                case FilterOperators.Contains:
                    where = r => r.DELIVERY.BAIRRO != null && r.DELIVERY.BAIRRO.Contains(valor);
                    break;

                // Falls back to the initial DELIVERY check.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the date predicate on DATAABERTURA, read straight from the order row with no
        /// DELIVERY involved. Like the integer builders, it returns null for unsupported operators.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarAbertoEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = null;

            // An item that is not a DateTimeFilterItem throws on this cast.
            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                // Equality compares the whole value. If Value carries a time of day, only rows
                // stored at that exact instant match, not the rest of that day.
                case FilterOperators.EqualsTo:
                    where = r => r.DATAABERTURA == valor;
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = r => r.DATAABERTURA != valor;
                    break;

                // The comparison is strict, so a row equal to valor is excluded.
                // IsLessThanOrEqualTo includes it.
                case FilterOperators.IsLessThan:
                    where = r => r.DATAABERTURA < valor;
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = r => r.DATAABERTURA <= valor;
                    break;

                case FilterOperators.IsGreaterThan:
                    where = r => r.DATAABERTURA > valor;
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = r => r.DATAABERTURA >= valor;
                    break;

                // Operators such as Contains leave where null.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DATAFECHAMENTO, with the same six comparisons and the same null
        /// result for other operators as CriarAbertoEm.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarFechadoEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = r => r.DATAFECHAMENTO == valor;
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = r => r.DATAFECHAMENTO != valor;
                    break;

                // The comparison is strict. A range between two instants needs two filters,
                // IsGreaterThanOrEqualTo and IsLessThan, combined by the caller.
                case FilterOperators.IsLessThan:
                    where = r => r.DATAFECHAMENTO < valor;
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = r => r.DATAFECHAMENTO <= valor;
                    break;

                case FilterOperators.IsGreaterThan:
                    where = r => r.DATAFECHAMENTO > valor;
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = r => r.DATAFECHAMENTO >= valor;
                    break;

                // Returns null for unsupported operators.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DATADELETE, with the same structure as the other order-level
        /// date builders.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarExcluidoEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = r => r.DATADELETE == valor;
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = r => r.DATADELETE != valor;
                    break;

                case FilterOperators.IsLessThan:
                    where = r => r.DATADELETE < valor;
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = r => r.DATADELETE <= valor;
                    break;

                case FilterOperators.IsGreaterThan:
                    where = r => r.DATADELETE > valor;
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = r => r.DATADELETE >= valor;
                    break;

                // Returns null when no comparison matches.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.PREPAROPREVISTOEM. Unlike the order-level dates, each
        /// comparison is passed with the initial DELIVERY-not-null predicate to the And extension
        /// from CALVONO.Common.Extensions, and the result replaces where. An unsupported operator
        /// returns the bare DELIVERY check instead of null.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarPreparoPrevistoEm(IFilterItem filtro)
        {
            // Kept as the first operand of And in every case and returned as is by default.
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                // And receives the existing predicate and the new comparison. The combined
                // expression is what reaches the caller, so the DELIVERY check stays part of it.
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.PREPAROPREVISTOEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.PREPAROPREVISTOEM != valor);
                    break;

                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.PREPAROPREVISTOEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.PREPAROPREVISTOEM <= valor);
                    break;

                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.PREPAROPREVISTOEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.PREPAROPREVISTOEM >= valor);
                    break;

                // Contains and any other operator return the bare DELIVERY check.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.PREPAROINICIADOEM, composed through And with the
        /// DELIVERY check, as in CriarPreparoPrevistoEm.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarPreparoIniciadoEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.PREPAROINICIADOEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.PREPAROINICIADOEM != valor);
                    break;

                // The comparison is strict: a start time equal to valor is excluded.
                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.PREPAROINICIADOEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.PREPAROINICIADOEM <= valor);
                    break;

                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.PREPAROINICIADOEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.PREPAROINICIADOEM >= valor);
                    break;

                // Falls back to the DELIVERY check, never null.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.ENTREGAPREVISTAEM with the same And composition and
        /// the same DELIVERY fallback.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarEntregaPrevistaEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.ENTREGAPREVISTAEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.ENTREGAPREVISTAEM != valor);
                    break;

                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.ENTREGAPREVISTAEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.ENTREGAPREVISTAEM <= valor);
                    break;

                // The comparison is strict: a forecast equal to valor does not match.
                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.ENTREGAPREVISTAEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.ENTREGAPREVISTAEM >= valor);
                    break;

                // Returns the initial DELIVERY check for unsupported operators.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.ENTREGUEEM, composed through And like the other
        /// delivery dates.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarEntregueEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                // Equality matches only rows whose ENTREGUEEM equals valor exactly, time part
                // included.
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.ENTREGUEEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.ENTREGUEEM != valor);
                    break;

                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.ENTREGUEEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.ENTREGUEEM <= valor);
                    break;

                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.ENTREGUEEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.ENTREGUEEM >= valor);
                    break;

                // Falls back to the DELIVERY check.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.RETIRADAPREVISTAEM, following the same And pattern.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarRetiradaPrevistaEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.RETIRADAPREVISTAEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.RETIRADAPREVISTAEM != valor);
                    break;

                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.RETIRADAPREVISTAEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.RETIRADAPREVISTAEM <= valor);
                    break;

                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.RETIRADAPREVISTAEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.RETIRADAPREVISTAEM >= valor);
                    break;

                // Returns the bare DELIVERY check for operators outside the six comparisons.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.RETIRADOEM, composed through And with the DELIVERY
        /// check.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarRetiradoEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.RETIRADOEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.RETIRADOEM != valor);
                    break;

                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.RETIRADOEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.RETIRADOEM <= valor);
                    break;

                // The comparison is strict: rows equal to valor are left out.
                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.RETIRADOEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.RETIRADOEM >= valor);
                    break;

                // Falls back to the initial DELIVERY check.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.PRONTOPARARETIRADAEM, in the same pattern as the other
        /// delivery dates.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarProntoParaRetiradaEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.PRONTOPARARETIRADAEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.PRONTOPARARETIRADAEM != valor);
                    break;

                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.PRONTOPARARETIRADAEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.PRONTOPARARETIRADAEM <= valor);
                    break;

                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.PRONTOPARARETIRADAEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.PRONTOPARARETIRADAEM >= valor);
                    break;

                // Unsupported operators return the DELIVERY check.
                default:
                    break;
            }

            return where;
        }

        /// <summary>
        /// Builds the predicate for DELIVERY.SAIUENTREGAEM, the last of the delivery date builders.
        /// It uses the same And composition and DELIVERY fallback.
        /// </summary>
        public Expression<Func<PEDIDOS, bool>> CriarSaiuEntregaEm(IFilterItem filtro)
        {
            Expression<Func<PEDIDOS, bool>> where = r => r.DELIVERY != null;

            var valor = ((DateTimeFilterItem)filtro).Value;

            switch (filtro.Operator)
            {
                case FilterOperators.EqualsTo:
                    where = where.And(r => r.DELIVERY.SAIUENTREGAEM == valor);
                    break;

                case FilterOperators.DoesNotEqualTo:
                    where = where.And(r => r.DELIVERY.SAIUENTREGAEM != valor);
                    break;

                case FilterOperators.IsLessThan:
                    where = where.And(r => r.DELIVERY.SAIUENTREGAEM < valor);
                    break;

                case FilterOperators.IsLessThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.SAIUENTREGAEM <= valor);
                    break;

                // The comparison is strict: a departure exactly at valor is excluded.
                case FilterOperators.IsGreaterThan:
                    where = where.And(r => r.DELIVERY.SAIUENTREGAEM > valor);
                    break;

                case FilterOperators.IsGreaterThanOrEqualTo:
                    where = where.And(r => r.DELIVERY.SAIUENTREGAEM >= valor);
                    break;

                // Returns the initial DELIVERY check, never null.
                default:
                    break;
            }

            // Always returns an expression here, whereas the order-level builders can return null.
            return where;
        }
    }
}
