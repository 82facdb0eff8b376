/*
 * Station identified by a short code, with an optional name.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Geral.EstacaoModels;

public class EstacaoModel
{
    public short Codigo { get; set; }
    public string? Nome { get; set; }
}
