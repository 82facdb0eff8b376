namespace Consumer.Providers.Application.Services
{
    /// <summary>
    /// What a service hands to the initOptions callback of its constructor.
    /// </summary>
    public interface IBaseService
    {
    }
}
