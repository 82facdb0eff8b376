/*
 * Summarises one campaign with a code, a name, a type string and a decimal balance.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels
{
    public class ResumoExtratoCampanha
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Tipo { get; set; }
        public decimal Saldo { get; set; }
    }
}
