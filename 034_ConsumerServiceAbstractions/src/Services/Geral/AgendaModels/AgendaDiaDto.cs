using System;
using CALVONO.Common.Extensions;

namespace Consumer.ServiceAbstractions.Services.Geral.AgendaModels;

/// <summary>
/// One weekday time window of an agenda.
/// </summary>
public class AgendaDiaDto
{
    public int Codigo { get; set; }

    /// <summary>
    /// Representa a agenda principal, que pode ter vários dias, por exemplo.
    /// </summary>
    public short CodigoAgenda { get; set; }

    /// <summary>
    /// Dia da semana para ativar os horários definidos.
    /// </summary>
    public DayOfWeek DiaSemana { get; set; }

    /// <summary>
    /// Hora inicial para funcionamento ou envio de comandos.
    /// </summary>
    public TimeSpan HoraInicio { get; set; }

    /// <summary>
    /// Hora final para funcionamento ou envio de comandos.
    /// </summary>
    public TimeSpan HoraFim { get; set; }

    public DateTime InseridoEm { get; set; }

    public DateTime? AlteradoEm { get; set; }

    /// <summary>
    /// Non-null means the row is deleted.
    /// </summary>
    public DateTime? ExcluidoEm { get; set; }
}
