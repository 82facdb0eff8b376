/*
 * One weekday time window in which a coupon may be used.
 */
using System;

namespace CALVONO.Common.Services.Cupons
{

    public interface ICupomAgenda
    {
        int DiaSemana { get; set; }

        TimeSpan HoraInicio { get; set; }

        TimeSpan HoraFim { get; set; }

    }
}
