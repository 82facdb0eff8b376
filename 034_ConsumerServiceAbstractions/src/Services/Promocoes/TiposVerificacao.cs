/*
 * Verification modes Soma (0) and Contagem (1), each with an uppercase alias.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public enum TiposVerificacao
    {
        Soma = 0, Contagem = 1, POR_QUANTIDADE = Soma, POR_ITEM = Contagem
    }
}
