namespace Consumer.Abstractions.Data.Filters
{
    /// <summary>
    /// Filter item that compares the column against one value.
    /// </summary>
    public interface ISingleFilterItem : IFilterItem
    {
        /// <summary>
        /// Retorna o valor do item de filtro
        /// </summary>
        object GetValue();
    }
}
