/*
 * Payment-method calls keyed by int codFormaPagto: select, a bool for card-operator need, a
 * DadosPgtoObrigacao result, and a code list.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.FormaPagamentoModels;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    /// <summary>
    /// Define funções vinculadas a forma de pagamento
    /// </summary>
    public interface IFormaPagamentoService
    {
        SingleResponse<FormaPagamentoDto> Selecionar(int codFormaPagto);

        SingleResponse<bool> RequerOperadoraCartao(int codFormaPagto);

        SingleResponse<DadosPgtoObrigacao> RequerDadosPagamento(int codFormaPagto);

        /// <summary>
        /// Takes no arguments and returns bare int codes with no descriptions.
        /// </summary>
        ListResponse<int> RetornaCodigosPagamentosOnline();
    }
}
