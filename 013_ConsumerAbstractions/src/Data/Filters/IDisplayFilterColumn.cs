using Consumer.Abstractions.Data;
using System.Collections.Generic;

namespace Consumer.Abstractions.Data.Filters
{
    /// <summary>
    /// Describes a column as offered for filtering, with display text and optional fixed value
    /// choices.
    /// </summary>
    public interface IDisplayFilterColumn
    {
        /// <summary>
        /// Identifier of this display entry; Column is the separate reference to the actual table
        /// column.
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// O nome de exibiÃ§Ã£o da coluna
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Uma descriÃ§Ã£o que complementa o nome de exibiÃ§Ã£o
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// O objeto identificador da coluna
        /// </summary>
        ITableColumn Column { get; set; }

        /// <summary>
        /// As opÃ§Ãµes disponÃ­veis para mÃºltiplos valores atribuÃ­dos Ã  coluna
        /// </summary>
        IEnumerable<KeyValuePair<object, string>> Options { get; set; }

    }
}
