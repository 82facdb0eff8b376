using System.Collections.Generic;

namespace CALVONO.Common.Data.Patterns
{
    /// <summary>
    /// Resultado de query?
    /// </summary>
    public class QueryResult<T>
    {
        /// <summary>
        /// Entidades?
        /// </summary>
        public IEnumerable<T> Entities { get; set; }

        /// <summary>
        /// Quantidade total de registros.
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// Construtor?
        /// </summary>
        public QueryResult() {}

        /// <summary>
        /// Construtor!
        /// </summary>
        public QueryResult(IEnumerable<T> entities, int totalCount)
        {
            // TotalCount is the full number of matching records, which may exceed the entities in
            // this page.
            TotalCount = totalCount;
            Entities = entities;
        }
    }
}
