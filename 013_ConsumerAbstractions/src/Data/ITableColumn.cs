using System;

namespace Consumer.Abstractions.Data
{
    /// <summary>
    /// Identifies one column together with its table and declared data type, for use in filters and
    /// display.
    /// </summary>
    public interface ITableColumn
    {
        /// <summary>
        /// Retorna o nome da tabela contida na coluna
        /// </summary>
        string TableName { get; set; }

        /// <summary>
        /// Retorna o nome da coluna
        /// </summary>
        string ColumnName { get; set; }

        /// <summary>
        /// Retorna o tipo de dados da coluna
        /// </summary>
        ColumnDataTypes Type { get; set; }
    }
}
