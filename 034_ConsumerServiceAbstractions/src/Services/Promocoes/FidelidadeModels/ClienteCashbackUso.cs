/*
 * Pairs a contact's campaign link and its campaign with the current balance and the amount to use
 * from it.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class ClienteCashbackUso
    {
        public int CodigoCampanhaContato { get; set; }
        public int CodigoCampanha { get; set; }
        public string Campanha { get; set; }
        public decimal SaldoAtual { get; set; }
        public decimal QtdeUtilizar { get; set; }
    }
}
