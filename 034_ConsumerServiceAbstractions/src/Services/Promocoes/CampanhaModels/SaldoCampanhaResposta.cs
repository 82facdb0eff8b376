/*
 * Returns a balance result; Possui starts true, so a negative answer needs an explicit false.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels
{
    public class SaldoCampanhaResposta
    {
        public bool Possui { get; set; } = true;
        public decimal SaldoFinal { get; set; }
        public string Mensagem { get; set; }
    }
}
