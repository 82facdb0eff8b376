/*
 * Holds a static suffix string, beginning with a space, for appending to text.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels
{
    public class ConstantesPromocao
    {
        public ConstantesPromocao()
        {
        }

        public static string Promo = " (promo)";
    }
}
