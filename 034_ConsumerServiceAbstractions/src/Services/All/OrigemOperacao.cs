namespace Consumer.ServiceAbstractions.Services.All;

/// <summary>
/// Values start at 1, so a default zero value matches no member and marks an origin that was never
/// set.
/// </summary>
public enum OrigemOperacao
{
    Desktop = 1,
    ComandaMobile = 2,
    Agent = 3,

    // Nomes que os callers usam.
    Comanda = ComandaMobile,
    PDVBalcao = Desktop
}
