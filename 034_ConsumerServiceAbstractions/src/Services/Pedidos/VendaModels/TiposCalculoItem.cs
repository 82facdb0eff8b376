namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;

public enum TiposCalculoItem
{
    Todos = 0, PartirDe
    , TotalNulo
}
