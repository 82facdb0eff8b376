/*
 * Statement content kinds; every alias maps onto Pontos (0), Cashback (1) or Ambos (2).
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public enum TipoVisualizacaoExtrato
    {
        Pontos = 0, Cashback = 1, Ambos = 2, Cashback_Pontos = Ambos, CampanhaPCEcashback = Ambos, CampanhaPCE = Pontos, CampanhaCashback = Cashback
    }
}
