/*
 * One weekly time window for a coupon, given as a weekday number and start and end times of day.
 */
using System;

namespace MeldaNia.Dto
{
    public class MdCupomAgendaDto
    {
        public int CodigoFirebird { get; set; }
        public int CodigoCupomFirebird { get; set; }
        public short DiaSemana { get; set; } // 0 Domingo, 1 Segunda, ..., 6 Sábado
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFim { get; set; }
    }
}
