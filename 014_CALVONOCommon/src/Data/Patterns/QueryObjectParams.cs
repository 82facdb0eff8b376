using System.Collections.Generic;

namespace CALVONO.Common.Data.Patterns
{
    /// <summary>
    /// Parametros de Query?
    /// </summary>
    public class QueryObjectParams : PageParam
    {
        /// <summary>
        /// Lista de parametros de ordenação?
        /// </summary>
        public List<SortParam> SortingParams { get; set; }
    }
}
