namespace Consumer.Abstractions.Data.V2.Repositories
{
    /// <summary>
    /// Parâmetro de busca: filtro mais paginação
    /// </summary>
    public interface ISelectParam : IFilterParam, IPaginationOptions
    {
    }
}
