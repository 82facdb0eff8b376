using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Interfaces.Services.Auxiliar;
using DeliveryIntegration.Domain.Models.Financial;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    public interface IIntegrationFinancialService
    {
        /// <summary>
        /// Location where the reconciliation file from GetReconciliationByMerchant is stored.
        /// </summary>
        string GetReconciliationFilePath { get; }

        /// <summary>
        /// Consultar as vendas de uma loja em um período de datas.
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="periodId"></param>
        /// <param name="beginLastProcessingDate"></param>
        /// <param name="endLastProcessingDate"></param>
        /// <param name="beginOrderDate"></param>
        /// <param name="endOrderDate"></param>
        /// <returns></returns>
        Task<IList<ExternalConciliationSaleModel>> GetSalesByMerchant(
            IntegrationServiceParametersFinancial integrationServiceParameters, string periodId = "",
            string beginLastProcessingDate = "", string endLastProcessingDate = "", string beginOrderDate = "", string endOrderDate = "");
        /// <summary>
        /// Consultar a conciliação financeira de uma loja de um mês específico.
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="competence"></param>
        /// <returns></returns>
        Task<(string fileUrl, IList<LancamentoFinanceiroModel> lancamentos)> GetReconciliationByMerchant(IntegrationServiceParametersFinancial integrationServiceParameters, string competence);
        /// <summary>
        /// Consultar os repasses de uma loja em um período de datas.
        /// </summary>
        /// <param name="integrationServiceParameters"></param>
        /// <param name="beginPaymentDate"></param>
        /// <param name="endPaymentDate"></param>
        /// <param name="beginCalculationDate"></param>
        /// <param name="endCalculationDate"></param>
        /// <returns></returns>
        Task<ListTransferModel> GetSettlementsByMerchant(IntegrationServiceParametersFinancial integrationServiceParameters,
            string beginPaymentDate = "", string endPaymentDate = "",
            string beginCalculationDate = "", string endCalculationDate = "");
    }
}
