/*
 * Int-keyed CRMCAMPANHAENVIO contract with one int count per campaign code.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface ICrmCampanhaEnvioRepository : ICrudRepository<CRMCAMPANHAENVIO, int>
    {
        int ContarEnviado(int codCampanha);
    }
}
