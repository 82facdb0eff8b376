/*
 * Declares the data contract for AGENDADIA rows keyed by int, adding two lookups by a short agenda
 * code to the inherited CRUD members.
 */
using System;
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IAgendaDiaRepository : ICrudRepository<AGENDADIA, int>
    {
        IEnumerable<AGENDADIA> SelecionarPorAgenda(short codAgenda);
        /// <summary>
        /// Overload that narrows the agenda-code query by a System.DayOfWeek value, an enum running
        /// from Sunday (0) to Saturday (6).
        /// </summary>
        IEnumerable<AGENDADIA> SelecionarPorAgenda(short codAgenda, DayOfWeek diaSemana);
    }
}
