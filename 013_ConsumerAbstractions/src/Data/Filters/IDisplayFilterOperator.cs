namespace Consumer.Abstractions.Data.Filters
{
    /// <summary>
    /// Pairs a filter operator with the text shown for it.
    /// </summary>
    public interface IDisplayFilterOperator
    {
        /// <summary>
        /// O operador deste item de exibiÃ§Ã£o de filtro
        /// </summary>
        FilterOperators Operator { get; set; }

        /// <summary>
        /// O nome de exibiÃ§Ã£o do operador deste filtro
        /// </summary>
        string Text { get; set; }
    }
}
