/*
 * Campaign types: two aliases equal PontosCarimbos (0), and CashBack equals Cashback (1).
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public enum TiposCampanhaFidelidade
    {
        PontosCarimbos = 0, Cashback = 1, PontosFidelidade = PontosCarimbos, Promocao = PontosCarimbos, CashBack = Cashback
    }
}
