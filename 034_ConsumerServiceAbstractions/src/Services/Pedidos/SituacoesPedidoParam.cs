namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public enum SituacoesPedidoParam
    {
        Todos = 0,
        NaoExcluidos = 1,
        Aberto = 2,
        Fechado = 3,
        Excluido = 4
    }
}
