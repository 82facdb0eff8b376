/*
 * Statement view modes; ConsolidarItensCompra is an alias equal to Pontuacao (0).
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public enum ModoVisualizacaoExtrato
    {
        Pontuacao = 0, Resgate = 1, Nenhuma = 2, ConsolidarItensCompra = Pontuacao
    }
}
