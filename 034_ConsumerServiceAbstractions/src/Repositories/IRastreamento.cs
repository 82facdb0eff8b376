/*
 * Declares one read-write bool flag, ManterVinculo, for implementing types to carry.
 */
namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IRastreamento
    {
        bool ManterVinculo { get; set; }
    }
}
