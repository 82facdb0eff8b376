namespace Consumer.Abstractions.Data.V2.Repositories
{
    /// <summary>
    /// Base comum dos repositórios V2
    /// </summary>
    public interface IRepository
    {
    }
}
