/*
 * Three independent values; pontuacao is not computed here from the two counts.
 */
namespace DeliveryIntegration.Domain.Models.Reviews
{
    public class ResumoAvaliacoesModel
    {
        public int totalAvaliacoes { get; set; }
        public int avaliacoesValidas { get; set; } 
        public double pontuacao { get; set; }
    }
}
