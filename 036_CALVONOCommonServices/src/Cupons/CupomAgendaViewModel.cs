/*
 * Concrete ICupomAgenda: a weekday number with a start and end time of day.
 */
using System;

namespace CALVONO.Common.Services.Cupons
{
    public class CupomAgendaViewModel : ICupomAgenda
    {
        public int DiaSemana { get; set; }
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFim { get; set; }
    }
}
