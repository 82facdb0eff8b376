/*
 * Holds one settable flag, ManterVinculo, behind the IRastreamento interface.
 */
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class Rastreamento : IRastreamento
    {
        public bool ManterVinculo { get; set; }
    }
}
