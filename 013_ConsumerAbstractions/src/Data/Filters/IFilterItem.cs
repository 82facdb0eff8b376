namespace Consumer.Abstractions.Data.Filters
{
    /// <summary>
    /// Common part of every filter condition: the column being compared and the operator applied to
    /// it.
    /// </summary>
    public interface IFilterItem
    {
        /// <summary>
        /// Retorna o operador utilizado na comparaÃ§Ã£o (entre coluna e param)
        /// </summary>
        FilterOperators Operator { get; set; }

        /// <summary>
        /// Retorna a coluna do item de filtro
        /// </summary>
        ITableColumn Column { get; set; }
    }
}
