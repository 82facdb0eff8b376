/*
 * Gathers a merchant's financial data for delivery-platform integrations, choosing a source by
 * OriginProvider. Sales and settlements are fetched through the injected iFood service, and only
 * the Ifood provider yields data there; other providers fall through and return null.
 * Reconciliation instead reads a semicolon-separated CSV from a local folder and fills in missing
 * transfer-impact flags. Sales and settlement errors are logged and rethrown, while reconciliation
 * errors are logged and turned into a message paired with a null list.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Interfaces.Services;
using DeliveryIntegration.Domain.Interfaces.Services.Auxiliar;
using DeliveryIntegration.Domain.Models.Financial;
using DeliveryIntegration.Domain.Models.Responses;
using DeliveryIntegration.Service.Extensions;
using DeliveryIntegration.Service.Ifood.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service
{
    /// <summary>
    /// Holds a logger, which may be null because every use goes through ?., and the iFood client
    /// used for the remote lookups.
    /// </summary>
    public class IntegrationFinancialService : IIntegrationFinancialService
    {
        private readonly ILogger _logger;
        private readonly IIfoodService _ifoodService;

        public IntegrationFinancialService(ILogger logger,
             IIfoodService ifoodService)
        {
            _logger = logger;
            _ifoodService = ifoodService;
        }
        /// <summary>
        /// Rebuilt on each read by concatenating LOCALAPPDATA with a fixed subfolder ending in a
        /// backslash; if the variable is unset, the null concatenates as empty and only that
        /// relative subfolder remains.
        /// </summary>
        public string GetReconciliationFilePath => Environment.GetEnvironmentVariable("LOCALAPPDATA") + @"\Contoso Sistemas\financeiro\";

        /// <summary>
        /// The period and date filters default to empty strings and are passed unchanged to the
        /// iFood service, with no checks here. The result is null for any provider other than
        /// Ifood, including values outside the listed cases.
        /// </summary>
        public async Task<IList<ExternalConciliationSaleModel>> GetSalesByMerchant(IntegrationServiceParametersFinancial integrationServiceParameters, string periodId, string beginLastProcessingDate = "", string endLastProcessingDate = "", string beginOrderDate = "", string endOrderDate = "")
        {
            try
            {
                IList<ExternalConciliationSaleModel> sales = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        sales = await _ifoodService.GetSalesByMerchant(integrationServiceParameters.MerchantId, periodId, beginLastProcessingDate, endLastProcessingDate, beginOrderDate, endOrderDate);
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                    case OrderOriginProvider.CustomApi:
                        break;
                    case OrderOriginProvider.Didi:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                }

                return sales;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows after logging, so the caller still gets the original
                // exception and stack trace.
                _logger?.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns "Ok" with the parsed entries, or an error text with a null list; callers must
        /// check the first item before using the second.
        /// </summary>
        public async Task<(string, IList<LancamentoFinanceiroModel>)> GetReconciliationByMerchant(IntegrationServiceParametersFinancial integrationServiceParameters, string competence)
        {
            try
            {
                // The name holds both competence and MerchantId, so each competence and merchant
                // pair maps to its own file in the folder.
                var fileNameFinancial = $"ifood-extrato-lancamentos-financeiros-competencia={competence}_loja_id={integrationServiceParameters.MerchantId}.csv";

                var filePath = Path.Combine(GetReconciliationFilePath, fileNameFinancial);

                // CreateDirectory has no effect when the folder already exists, so the folder is
                // in place on every call before the file is read.
                Directory.CreateDirectory(GetReconciliationFilePath);

                IList<LancamentoFinanceiroModel> arrayTratadoFinancial;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        var existsFile = File.Exists(filePath);
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                    case OrderOriginProvider.CustomApi:
                        break;
                    case OrderOriginProvider.Didi:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                }

                // This read runs after the switch for every provider, always with the iFood column
                // map and ";" as the separator.
                arrayTratadoFinancial = CsvInternalHelper<LancamentoFinanceiroModel, CsvMap.LancamentoFinanceiroIfoodMap>.LerArquivoCsv(filePath, ";", true);

                //Preenche depois de ler o arquivo
                foreach (var lancamentoFinanceiro in arrayTratadoFinancial)
                {
                    // Only blank values are filled: an entry whose ResponsavelTransacao is exactly
                    // "IFOOD" gets "SIM", and any other value, including "ifood" in lower case,
                    // gets "NAO". Values already present are kept.
                    if (string.IsNullOrEmpty(lancamentoFinanceiro.ImpactoNoRepasse))
                    {
                        lancamentoFinanceiro.ImpactoNoRepasse = lancamentoFinanceiro.ResponsavelTransacao == "IFOOD" ? "SIM" : "NAO";
                    }
                }

                return ("Ok", arrayTratadoFinancial);
            }
            catch (Exception ex)
            {
                _logger?.WriteException(ex);
                // Prefers the friendly form of ex.Message, then the raw message, then an empty
                // string, so the first item is never null.
                return (DeliveryIntegration.Domain.Models.Responses.ErrorHandler.GetFriendlyMessage(ex.Message) ?? ex.Message ?? "", null);
            }
        }

        /// <summary>
        /// Same dispatch as GetSalesByMerchant: the payment and calculation date ranges go to the
        /// iFood service as given, and every other provider returns null.
        /// </summary>
        public async Task<ListTransferModel> GetSettlementsByMerchant(IntegrationServiceParametersFinancial integrationServiceParameters, string beginPaymentDate = "", string endPaymentDate = "", string beginCalculationDate = "", string endCalculationDate = "")
        {
            try
            {
                ListTransferModel settlements = null;

                switch (integrationServiceParameters.OriginProvider)
                {
                    case OrderOriginProvider.Ifood:
                        settlements = await _ifoodService.GetSettlementsByMerchant(integrationServiceParameters.MerchantId, beginPaymentDate, endPaymentDate, beginCalculationDate, endCalculationDate);
                        break;
                    case OrderOriginProvider.OpenDelivery:
                        break;
                    case OrderOriginProvider.CustomApi:
                        break;
                    case OrderOriginProvider.Didi:
                        break;
                    case OrderOriginProvider.Keeta:
                        break;
                }

                return settlements;
            }
            catch (Exception ex)
            {
                // Logged and rethrown, unlike reconciliation, which converts errors into a
                // returned message.
                _logger?.WriteException(ex);
                throw;
            }
        }
    }
}
