/*
 * Loyalty transaction outcomes. Aliases reuse base values, so NenhumPontoGanho is 3, while
 * ExibirCampanhas adds a new value, 6.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public enum OpcoesTransacaoFidelidade
    {
        PedidoInapto = 0, SemCampanhas = 1, PontuacaoRealizada = 2, NaoGerouPontuacao = 3, Desativado = 4, Resgate = 5,
        NenhumPontoGanho = NaoGerouPontuacao, NenhumaCampanhaAtiva = SemCampanhas, ExibirResumoPontuacao = PontuacaoRealizada, ExibirCampanhas = 6
    }
}
