/*
 * Payment settings live on the DefinicoesPagtoPix property, and GerarPagamento takes no arguments,
 * so that property is set before the call. Later calls identify the payment by its pagamentoId
 * string.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels;
using System.Threading.Tasks;

namespace Consumer.ServiceAbstractions.Services.Financas
{
    public interface IPixOnlineService
    {
        string GetUserPaymentHubToken();
        DefinicoesPagamentoPix DefinicoesPagtoPix { get; set; }

        Task<SingleResponse<TransacaoPagamentoPix>> GerarPagamento();

        Task<SingleResponse<TransacaoPagamentoPix>> VerificarStatus(string pagamentoId);

        /// <summary>
        /// forcarCancto defaults to false when it is left out.
        /// </summary>
        Task<SingleResponse<TransacaoPagamentoPix>> CancelarPagamento(string pagamentoId, bool forcarCancto = false);

        string StatusPixOnlineFormatado(string status);
    }
}
