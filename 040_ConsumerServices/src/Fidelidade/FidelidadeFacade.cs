/*
 * Maps a campaign type to the type strings used for filtering: CashBack gives only "Cashback", and
 * every other value gives "Pontos" and "Carimbos".
 */
using Consumer.ServiceAbstractions.Services.Promocoes;

namespace Consumer.Services.Fidelidade
{
    public static class FidelidadeFacade
    {
        public static string[] RetornarFiltroTipos(TiposCampanhaFidelidade tipo)
        {
            if(tipo == TiposCampanhaFidelidade.CashBack)
            {
                return new string[] { "Cashback" };
            }
            return new string[] { "Pontos", "Carimbos" };
        }
    }
}
