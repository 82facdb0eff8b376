/*
 * Pairs a text score with a rules object and holds no logic.
 */
namespace DeliveryIntegration.Domain.Models
{
    public class EntregaSeguraModel
    {
        public string pontuacao { get; set; }
        public RegrasEntregaSeguraModel regras { get; set; }
    }
}
