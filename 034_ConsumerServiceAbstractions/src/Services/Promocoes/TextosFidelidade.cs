/*
 * Exposes fixed strings for an active status and three campaign types, so all comparisons use one
 * shared spelling.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public static class TextosFidelidade
    {
        public static string CampanhaAtiva => "Ativa";
        public static string TipoCampanhaPontos => "Pontos";
        public static string TipoCampanhaCarimbos => "Carimbos";
        public static string TipoCampanhaCashback => "Cashback";
    }
}
