/*
 * Agenda record without validation attributes, holding a short code, a name, and insertion, change
 * and deletion timestamps.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Geral.AgendaModels;

public class AgendaModel
{
    public short Codigo { get; set; }

    public string Nome { get; set; }

    public DateTime InseridoEm { get; set; }

    public DateTime? AlteradoEm { get; set; }

    public DateTime? ExcluidoEm { get; set; }
}
