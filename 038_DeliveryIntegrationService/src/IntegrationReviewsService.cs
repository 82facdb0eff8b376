/*
 * Routes review operations (listing, detail, summary and reply) to the delivery platform chosen by
 * OrderOriginProvider; only the Ifood case delegates, to IIfoodService. Each method first builds
 * an empty result model, replaces it only when the provider is Ifood, and returns it. Every other
 * provider value therefore gets that empty model and no remote call is made. Any exception from
 * the iFood service is logged through the optional logger and then rethrown, so callers still see
 * the failure.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Models.Reviews;
using DeliveryIntegration.Service.Ifood.Interfaces;
using System;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service
{
    public class IntegrationReviewsService : IIntegrationReviewsService
    {
        /// <summary>
        /// May be null; every use goes through the null-conditional operator, so logging is skipped
        /// rather than failing.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IIfoodService _ifoodService;

        public IntegrationReviewsService(ILogger logger, IIfoodService ifoodService)
        {
            _logger = logger;
            _ifoodService = ifoodService;
        }

        /// <summary>
        /// Returns one page of reviews for merchantId between dataInicial and dataFinal; the paging
        /// and date arguments reach IIfoodService as given, with no validation here.
        /// </summary>
        public async Task<AvaliacoesModel> ObterAvaliacoes(OrderOriginProvider provider, int paginaAtual, int itensPorPagina, DateTime dataInicial, DateTime dataFinal, string merchantId)
        {
            // This default is returned as-is for Rappi, UberEats, Saipos, OpenDelivery and any
            // enum value not listed in the switch.
            AvaliacoesModel avaliacoes = new AvaliacoesModel();

            try
            {
                switch (provider)
                {

                    case OrderOriginProvider.Ifood:
                        // The awaited model replaces the default, so whatever IIfoodService
                        // returns, null included, reaches the caller.
                        avaliacoes = await _ifoodService.ObterAvaliacoes(paginaAtual, itensPorPagina, dataInicial, dataFinal, merchantId);
                        break;
                    case OrderOriginProvider.Rappi:
                        break;
                    case OrderOriginProvider.UberEats:
                        break;
                    case OrderOriginProvider.Saipos:
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                }

                return avaliacoes;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                // A bare throw keeps the original stack trace after the exception is logged.
                throw;
            }
        }

        /// <summary>
        /// Fetches a single review by idAvaliacao, which is forwarded unchanged to the iFood
        /// service.
        /// </summary>
        public async Task<AvaliacaoModel> ObterDetalheAvaliacao(OrderOriginProvider provider, string idAvaliacao)
        {
            AvaliacaoModel avaliacaoModel = new AvaliacaoModel();

            try
            {
                switch (provider)
                {

                    case OrderOriginProvider.Ifood:
                        avaliacaoModel = await _ifoodService.ObterDetalheAvaliacao(idAvaliacao);
                        break;
                    case OrderOriginProvider.Rappi:
                        break;
                    case OrderOriginProvider.UberEats:
                        break;
                    case OrderOriginProvider.Saipos:
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                }

                return avaliacaoModel;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the review summary; apart from the provider it takes no merchant, date or id
        /// argument.
        /// </summary>
        public async Task<ResumoAvaliacoesModel> ObterResumoAvaliacoes(OrderOriginProvider provider)
        {
            ResumoAvaliacoesModel resumoAvaliacoes = new ResumoAvaliacoesModel();

            try
            {
                switch (provider)
                {

                    case OrderOriginProvider.Ifood:
                        resumoAvaliacoes = await _ifoodService.ObterResumoAvaliacoes();
                        break;
                    case OrderOriginProvider.Rappi:
                        break;
                    case OrderOriginProvider.UberEats:
                        break;
                    case OrderOriginProvider.Saipos:
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                }

                return resumoAvaliacoes;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sends resposta as the reply to review idAvaliacao; for any provider other than Ifood
        /// nothing is sent and the empty response model is returned.
        /// </summary>
        public async Task<RespostaAvaliacaoResponseModel> ResponderAvaliacao(OrderOriginProvider provider, string idAvaliacao, string resposta)
        {
            RespostaAvaliacaoResponseModel respostaResponse = new RespostaAvaliacaoResponseModel();

            try
            {
                switch (provider)
                {

                    case OrderOriginProvider.Ifood:
                        respostaResponse = await _ifoodService.ResponderAvaliacao(idAvaliacao, resposta);
                        break;
                    case OrderOriginProvider.Rappi:
                        break;
                    case OrderOriginProvider.UberEats:
                        break;
                    case OrderOriginProvider.Saipos:
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                }

                return respostaResponse;
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                throw;
            }
        }
    }
}
