/*
 * Agenda search filter with an optional name and an active-only flag that defaults to true.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Geral.AgendaModels;

public class PesquisaAgendaParam
{
    public string? Nome { get; set; }

    public bool SomenteAtivas { get; set; } = true;
}
