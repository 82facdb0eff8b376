/*
 * Three flags stating which card data a payment needs: POS, card operator code and authorization
 * number.
 */
namespace Consumer.ServiceAbstractions.Services.Financas.FormaPagamentoModels
{
    public class DadosPgtoObrigacao
    {
        public bool RequerPos { get; set; }
        public bool RequerCodigoOperadoraCartao { get; set; }
        public bool RequerNumeroAutorizacao { get; set; }
    }
}
