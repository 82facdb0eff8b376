/*
 * Int-keyed CRMSEGMENTOCONFIG contract listing rows for a short segment code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface ICrmSegmentoConfigRepository : ICrudRepository<CRMSEGMENTOCONFIG, int>
    {
        IEnumerable<CRMSEGMENTOCONFIG> SelecionarPorSegmento(short codSegmento);
    }
}
