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
    MPOSACS = 4,
    Operador = 5,
    // Fechamento pela Comanda Mobile (VendaHubService.ValidarFinalizacao).
    PDVBalcao = ComandaMobile,
    FrenteLojaDot = 7,
    HubPDV = 8,
    MobileCardapio = 9,
    ClienteDigital = 10,

    // Nomes que os callers usam.
    Comanda = ComandaMobile,
    Mobile = ComandaMobile,
    INTERFACE_PDV = Desktop
}
