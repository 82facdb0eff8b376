/*
 * Int-keyed MESACOMANDABLOQUEADA contract returning a List of int numbers without arguments.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IMesaComandaBloqueadaRepository : ICrudRepository<MESACOMANDABLOQUEADA, int>
    {
        List<int> SelecionarNumeros();
    }
}
