/*
 * Raw review endpoints of the iFood API: list with page number, page size and date range, fetch
 * one, fetch the summary, and post an answer, each with token and merchant id first.
 */
using DeliveryIntegration.Domain.Models;
using System;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood.Interfaces
{
    /// <summary>
    /// Review endpoints of the iFood API.
    /// </summary>
    public interface IReviewIfoodService
    {
        Task<SendResult> GetReviews(string token, string merchantId, int paginaAtual, int itensPorPagina, DateTime dataInicial, DateTime dataFinal);
        Task<SendResult> GetReview(string token, string merchantId, string reviewId);
        Task<SendResult> GetSummary(string token, string merchantId);
        Task<SendResult> PostAnswer(string token, string merchantId, string reviewId, Models.Reviews.AnswerRequest resposta);
    }
}
