/*
 * Order status filter whose aliases share the values of the five base members, so EmAberto equals
 * NaoExcluidos (1), not Aberto (2).
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public enum SituacoesPedidoParam
    {
        Todos = 0,
        NaoExcluidos = 1,
        Aberto = 2,
        Fechado = 3,
        Excluido = 4,

        // Nomes que os callers usam.
        Ativo = NaoExcluidos,
        EmAberto = NaoExcluidos,
        EmAndamento = Aberto,
        Finalizado = Fechado,
        Cancelado = Excluido
    }
}
