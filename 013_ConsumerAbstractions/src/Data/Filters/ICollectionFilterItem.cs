using System.Collections.Generic;

namespace Consumer.Abstractions.Data.Filters
{
    /// <summary>
    /// Filter item holding several values, as the In operator needs, instead of the single value of
    /// ISingleFilterItem.
    /// </summary>
    public interface ICollectionFilterItem : IFilterItem
    {
        /// <summary>
        /// Retorna os valores do item de filtro em uma lista de objetos
        /// </summary>
        List<object> GetValues();
    }
}
