using System;

namespace Consumer.Abstractions.Data
{
    /// <summary>
    /// Representa os tipos de dados suportados
    /// </summary>
    public enum ColumnDataTypes
    {
        /// <summary>
        /// The explicit numeric values may be stored or exchanged, so keep them stable when adding
        /// members.
        /// </summary>
        Int16 = 0,
        Int32 = 1,
        Int64 = 2,
        Decimal = 3,
        DateTime = 4,
        Text = 5,

        Int = Int32,
        Long = Int64,
        String = Text
    }
}
