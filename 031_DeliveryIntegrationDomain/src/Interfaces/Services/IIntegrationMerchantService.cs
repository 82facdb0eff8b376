using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.OpenDelivery;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Contract for store operations on a delivery platform. Most calls take the app so they can
    /// reach the right provider's API.
    /// </summary>
    public interface IIntegrationMerchantService
    {
        /// <summary>
        /// Obtém status da loja
        /// </summary>
        /// <returns></returns>
        Task<ListResponse<LojaStatusModel>> ObterStatusLoja(OrderOriginProvider app);

        /// <summary>
        /// Vinculo a loja parceira
        /// </summary>
        /// <returns></returns>
        Task<IExecutionResponse> VincularLojaAsync(OrderOriginProvider app);

        /// <summary>
        /// Vincula serviço de logística à loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="merchant"></param>
        /// <returns></returns>
        Task<IExecutionResponse> VincularServicoLogisticaAsync(OrderOriginProvider app,MerchantDto merchant);

        /// <summary>
        /// Remove serviço de logística da loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="merchant"></param>
        /// <returns></returns>
        Task<IExecutionResponse> RemoverServicoLogisticaAsync(OrderOriginProvider app, MerchantDto merchant);

        /// <summary>
        /// Verifica se as credenciais de serviço logístico estão ok
        /// </summary>
        /// <param name="app"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        Task<IExecutionResponse> ValidarCredenciaisServicoLogisticaAsync(OrderOriginProvider app, OpenDeliveryConfig config);

        /// <summary>
        /// Obtém a lista de lojas provenientes da integração ifood. A informação nessa lista é suficiente pra ligar as 2 lojas (ifood e local).
        /// </summary>
        /// <returns></returns>
        Task<ListResponse<LojaModel>> ObterLojas(OrderOriginProvider app);

        /// <summary>
        /// Obtém dados complementares da loja oriundo do ifood tais como endereço, categorias, telefone e etc.
        /// </summary>
        /// <returns></returns>
        Task<SingleResponse<LojaModel>> ObterLoja(OrderOriginProvider app, string merchantId);

        /// <summary>
        /// Pausa e retorna as operações da loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="online"></param>
        /// <returns></returns>
        Task<IExecutionResponse> AlterarStatusLojaAsync(OrderOriginProvider app, bool online);

        /// <summary>
        /// Retorna as Interrupções de uma loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="merchantId"></param>
        /// <returns></returns>
        Task<IList<MerchantInterruptionModel>> ListarInterrupcoes(OrderOriginProvider app, string merchantId);

        /// <summary>
        /// Cria uma interrupção para uma loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="merchantId"></param>
        /// <param name="description"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        Task<MerchantInterruptionModel> CriarInterrupcao(OrderOriginProvider app, string merchantId, string description, DateTime start, DateTime end);

        /// <summary>
        /// Exclui a interrupcao de uma loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="merchantId"></param>
        /// <param name="interruptionId"></param>
        /// <returns></returns>
        Task<bool> ExcluirInterrupcao(OrderOriginProvider app, string merchantId, string interruptionId);

        /// <summary>
        /// Retorna os horários de abertura de uma loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="merchantId"></param>
        /// <returns></returns>
        Task<GetOpeningHoursModel> ListarHorariosDeAbertura(OrderOriginProvider app, string merchantId);

        /// <summary>
        /// Cria os horários de abertura de uma loja
        /// </summary>
        /// <param name="app"></param>
        /// <param name="merchantId"></param>
        /// <param name="putOpeningHours"></param>
        /// <returns></returns>
        Task<PutOpeningHoursModel> CriarHorariosDeAbertura(OrderOriginProvider app, string merchantId, PutOpeningHoursModel putOpeningHours);

    }
}
