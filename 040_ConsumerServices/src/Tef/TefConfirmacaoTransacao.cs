/*
 * Filters TEF transactions by confirmation: all (0), confirmed (1) or pending (2).
 */
namespace Consumer.Services.Tef
{
    public enum TefConfirmacaoTransacao
    {
        Todos = 0,
        Confirmados = 1,
        Pendentes = 2
    }
}
