/*
 * Tells whether a column data type is one of the integer types.
 */
using System;

namespace Consumer.Common.Filters
{
    public static class FilterHelper
    {
        public static bool VerifyIntegerType(Abstractions.Data.ColumnDataTypes type)
        {
            bool retorno = false;
            // Int16 and Int64 count as well, so the factory builds Int32 items for all three
            // types; any other type gives false.
            if (type == Abstractions.Data.ColumnDataTypes.Int16 ||
                type == Abstractions.Data.ColumnDataTypes.Int32 ||
                type == Abstractions.Data.ColumnDataTypes.Int64)
                retorno = true;

            return (retorno);
        }
    }
}
