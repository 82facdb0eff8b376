/*
 * Accumulates one transaction's outcome: a success flag, totals earned, redeemed and reversed, a
 * final balance and campaign data.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class ResumoTransacaoFidelidade
    {
        public bool Sucesso { get; set; }
        public decimal TotalGanho { get; set; }
        public decimal TotalResgatado { get; set; }
        public decimal TotalEstornado { get; set; }
        public decimal SaldoFinal { get; set; }
        public DadosCampanha Campanha { get; set; }


        /// <summary>
        /// Sets every decimal to zero and Sucesso to false explicitly; Campanha stays null until it
        /// is assigned, so readers should check it.
        /// </summary>
        public ResumoTransacaoFidelidade()
        {
            Sucesso = false;
            TotalGanho = decimal.Zero;
            TotalResgatado = decimal.Zero;
            SaldoFinal = decimal.Zero;
            TotalEstornado = decimal.Zero;
        }


    }
}
