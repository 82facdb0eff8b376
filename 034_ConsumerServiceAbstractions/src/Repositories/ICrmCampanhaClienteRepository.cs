/*
 * Int-keyed CRMCAMPANHACLIENTE contract whose three added members each return an int count for one
 * campaign code.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface ICrmCampanhaClienteRepository : ICrudRepository<CRMCAMPANHACLIENTE, int>
    {
        int Contar(int codCampanha);
        int ContarEnviado(int codCampanha);
        int ContarEnviar(int codCampanha);
    }
}
