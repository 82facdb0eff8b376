namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;

public enum TiposCalculoItem
{
    Todos = 0, PartirDe
    , TotalNulo,

    // Nomes que os callers usam.
    Completo = Todos, Tempo = PartirDe
}
