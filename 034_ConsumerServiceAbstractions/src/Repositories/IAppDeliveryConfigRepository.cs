/*
 * Contract over APPDELIVERYCONFIG rows keyed by string. Each added member takes one maquinaId
 * string and returns a single row, a List or a bool.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IAppDeliveryConfigRepository : ICrudRepository<APPDELIVERYCONFIG, string>
    {
        APPDELIVERYCONFIG Selecionar(string maquinaId);
        List<APPDELIVERYCONFIG> SelecionarOutrasMaquinasOnline(string maquinaId);
        /// <summary>
        /// Bool counterpart to SelecionarOutrasMaquinasOnline, taking the same maquinaId argument.
        /// </summary>
        bool VerificarOutrasMaquinasOnline(string maquinaId);
        List<APPDELIVERYCONFIG> SelecionarOutrasMaquinas(string maquinaId);
    }
}
