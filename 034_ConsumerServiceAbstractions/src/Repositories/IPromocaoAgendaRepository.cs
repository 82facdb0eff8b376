/*
 * Extends generic CRUD over PROMOCAOAGENDA with a single-row lookup that takes a promotion code
 * and an int diaSemana value.
 */
using Consumer.Abstractions.Data.V2.Repositories.Crud;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPromocaoAgendaRepository : ICrudRepository<PROMOCAOAGENDA, int>
    {
        PROMOCAOAGENDA SelecionarPorDia(int codPromocao, int diaSemana);
    }
}
