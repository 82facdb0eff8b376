/*
 * Holds a static suffix string, with a leading space, for appending to text.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels
{
    public class ConstantesCampanha
    {
        public ConstantesCampanha()
        {
        }

        public static string Ganhou = " (ganhou)";
    }
}
