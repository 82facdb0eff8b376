/*
 * Declares asynchronous calls to list, detail, summarize and answer reviews. Every method takes an
 * OrderOriginProvider, which picks the provider the call targets.
 */
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models.Reviews;
using System;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Customer reviews of the store on each marketplace.
    /// </summary>
    public interface IIntegrationReviewsService
    {
        /// <summary>
        /// Returns one page of reviews for merchantId: paginaAtual and itensPorPagina pick the
        /// page, limited to the dataInicial to dataFinal range.
        /// </summary>
        Task<AvaliacoesModel> ObterAvaliacoes(OrderOriginProvider provider, int paginaAtual, int itensPorPagina, DateTime dataInicial, DateTime dataFinal, string merchantId);
        Task<AvaliacaoModel> ObterDetalheAvaliacao(OrderOriginProvider provider, string idAvaliacao);
        Task<ResumoAvaliacoesModel> ObterResumoAvaliacoes(OrderOriginProvider provider);
        Task<RespostaAvaliacaoResponseModel> ResponderAvaliacao(OrderOriginProvider provider, string idAvaliacao, string resposta);
    }
}
