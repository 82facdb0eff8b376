/*
 * Turns a column, an operator and an untyped value into typed filter items, choosing the item
 * class from the column's data type. Create returns a list because an Equals on a DateTime becomes
 * two range items; CreateCollection returns one collection item. Types other than the integer
 * types, Decimal, DateTime and String give an empty list from Create and null from
 * CreateCollection.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Common.Filters.Values
{
    public static class FilterItemFactory
    {
        public static List<IFilterItem> Create(ITableColumn filterColumn, FilterOperators filterOperator, object value)
        {
            List<IFilterItem> retorno = new List<IFilterItem>();

            // Int16 and Int64 columns land here too, so the value goes through Convert.ToInt32,
            // and a value outside the int range throws OverflowException.
            if (FilterHelper.VerifyIntegerType(filterColumn.Type))
            {
                int? intValue = null;
                // Null is kept as null; Convert.ToInt32 would turn it into 0.
                if (value != null)
                    intValue = System.Convert.ToInt32(value);

                retorno.Add(new Int32FilterItem(filterColumn, filterOperator, intValue));
            }
            else if (filterColumn.Type == ColumnDataTypes.Decimal)
            {
                decimal? decimalValue = null;
                if (value != null)
                    decimalValue = System.Convert.ToDecimal(value);

                retorno.Add(new DecimalFilterItem(filterColumn, filterOperator, decimalValue));
            }
            else if (filterColumn.Type == ColumnDataTypes.DateTime)
            {
                DateTime? dateTimeValue = null;
                bool intervalo = false;

                if (value != null)
                {
                    dateTimeValue = System.Convert.ToDateTime(value);
                    // An Equals on a date becomes a range: for 2015-12-31 00:00 the list gets
                    // GreaterThanOrEqual 2015-12-31 00:00 and then LessThanOrEquals with the
                    // adjusted value.
                    if (filterOperator == FilterOperators.Equals)
                    {
                        intervalo = true;
                        filterOperator = FilterOperators.GreaterThanOrEqual;
                        retorno.Add(new DateTimeFilterItem(filterColumn, filterOperator, dateTimeValue));

                        // Retorna a ultima hora do dia certo => 2015-12-31 23:59
                        dateTimeValue = dateTimeValue.Value.RetornarUltimoMinutoDoDia();

                        filterOperator = FilterOperators.LessThanOrEquals;
                        retorno.Add(new DateTimeFilterItem(filterColumn, filterOperator, dateTimeValue));
                    }
                }

                // Reached for a null value or for any other operator, giving one item with the
                // operator as passed; a null value with Equals stays a single Equals item.
                if (!intervalo)
                    retorno.Add(new DateTimeFilterItem(filterColumn, filterOperator, dateTimeValue));
            }
            else if (filterColumn.Type == ColumnDataTypes.String)
            {
                string stringValue = null;
                if (value != null)
                    stringValue = System.Convert.ToString(value);

                retorno.Add(new StringFilterItem(filterColumn, filterOperator, stringValue));
            }

            return (retorno);
        }

        public static IFilterItem CreateCollection(ITableColumn filterColumn, System.Collections.ICollection values)
        {
            IFilterItem retorno = null;

            // A null values collection throws ArgumentNullException from Cast in each handled
            // branch.
            if (FilterHelper.VerifyIntegerType(filterColumn.Type))
            {
                List<int> list = new List<int>();
                // Cast unboxes without converting, so a boxed long or a string in values throws
                // InvalidCastException; Int16 and Int64 columns still need int elements.
                list.AddRange(values.Cast<int>());

                retorno = new Int32CollectionFilterItem(filterColumn, list);
            }
            else if (filterColumn.Type == ColumnDataTypes.Decimal)
            {
                List<decimal> list = new List<decimal>();
                list.AddRange(values.Cast<decimal>());

                retorno = new DecimalCollectionFilterItem(filterColumn, list);
            }
            else if (filterColumn.Type == ColumnDataTypes.DateTime)
            {
                List<DateTime> list = new List<DateTime>();
                list.AddRange(values.Cast<DateTime>());

                retorno = new DateTimeCollectionFilterItem(filterColumn, list);
            }
            else if (filterColumn.Type == ColumnDataTypes.String)
            {
                List<string> list = new List<string>();
                list.AddRange(values.Cast<string>());

                retorno = new StringCollectionFilterItem(filterColumn, list);
            }

            return (retorno);
        }
    }
}
