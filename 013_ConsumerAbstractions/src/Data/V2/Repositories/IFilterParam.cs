namespace Consumer.Abstractions.Data.V2.Repositories
{
    /// <summary>
    /// Parâmetro de filtro de uma consulta; cada implementação traz sua forma de filtro
    /// </summary>
    public interface IFilterParam
    {
    }
}
