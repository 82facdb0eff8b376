namespace Consumer.Abstractions.Data.V2
{
    /// <summary>
    /// Both values are nullable, so a null Skip or Take means that bound is not applied.
    /// </summary>
    public interface IPaginationOptions
    {
        /// <summary>
        /// NÃºmero de registros que devem ser ignorados
        /// </summary>
        int? Skip { get; set; }

        /// <summary>
        /// NÃºmero de registros que deverÃ£o ser retornados
        /// </summary>
        int? Take { get; set; }
    }
}
