/*
 * Calls the financial endpoints of the iFood merchant API. Each method except
 * DownloadReconciliationFile builds a versioned relative path under financial/ from the merchant
 * id and query values, passes it with the caller's token to the inherited ReturnObjectAsync, and
 * returns that SendResult unchanged. Reconciliation on demand takes two calls: a POST creates the
 * request, and a GET on the same path plus a request id reads its status.
 * DownloadReconciliationFile fetches raw bytes and writes them to disk.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Financial;
using DeliveryIntegration.Service.Ifood.Interfaces;
using DeliveryIntegration.Service.Ifood.Models.Financial;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.Ifood
{
    public class FinancialIfoodService : BaseIfoodService, IFinancialIfoodService
    {
        public FinancialIfoodService(ILogger logger) : base(logger)
        {
        }

        public async Task<SendResult> GetPaymentDetails(string token, string merchantId, string periodId, string beginPaymentDate, string endPaymentDate, PaymentStatus status)
        {
            // string.Format writes the status enum as its member name, and the version segment is
            // passed as the first format argument rather than written into the template.
            var url = string.Format(@"{0}/merchants/{1}/paymentDetails?beginPaymentDate={2}&endPaymentDate={3}&status={4}", "financial/v2.0", merchantId, beginPaymentDate, endPaymentDate, status);
            var result = await ReturnObjectAsync<object>(token, HttpMethod.Get, url, null);
            return result;
        }

        public async Task<SendResult> GetSalesByMerchant(string token, string merchantId, string periodId, string beginLastProcessingDate = "", string endLastProcessingDate = "", string beginOrderDate = "", string endOrderDate = "")
        {
            // Each non-empty filter adds name=value followed by an ampersand, except endOrderDate,
            // which comes last, and null or empty values are skipped. With only periodId set to X
            // the query is periodId=X&, and with every filter empty the path ends in a bare
            // question mark.
            var stringParams = string.Empty;
            stringParams += string.IsNullOrEmpty(periodId) ? string.Empty : $"periodId={periodId}&";
            stringParams += string.IsNullOrEmpty(beginLastProcessingDate) ? string.Empty : $"beginLastProcessingDate={beginLastProcessingDate}&";
            stringParams += string.IsNullOrEmpty(endLastProcessingDate) ? string.Empty : $"endLastProcessingDate={endLastProcessingDate}&";
            stringParams += string.IsNullOrEmpty(beginOrderDate) ? string.Empty : $"beginOrderDate={beginOrderDate}&";
            stringParams += string.IsNullOrEmpty(endOrderDate) ? string.Empty : $"endOrderDate={endOrderDate}";

            var result = await ReturnObjectAsync<object>(token, HttpMethod.Get, $"financial/v2.1/merchants/{merchantId}/sales?{stringParams}", null);
            return result;
        }

        public async Task<SendResult> GetReconciliationByMerchant(string token, string merchantId, string competence)
        {
            var result = await ReturnObjectAsync<object>(token, HttpMethod.Get, $"financial/v3.0/merchants/{merchantId}/reconciliation?competence={competence}", null);
            return result;
        }

        public async Task<SendResult> GetSettlementsByMerchant(string token, string merchantId, string beginPaymentDate = "", string endPaymentDate = "", string beginCalculationDate = "", string endCalculationDate = "")
        {
            // The query is built the same way as the sales query, with endCalculationDate as the
            // only filter written without a trailing ampersand.
            var stringParams = string.Empty;
            stringParams += string.IsNullOrEmpty(beginPaymentDate) ? string.Empty : $"beginPaymentDate={beginPaymentDate}&";
            stringParams += string.IsNullOrEmpty(endPaymentDate) ? string.Empty : $"endPaymentDate={endPaymentDate}&";
            stringParams += string.IsNullOrEmpty(beginCalculationDate) ? string.Empty : $"beginCalculationDate={beginCalculationDate}&";
            stringParams += string.IsNullOrEmpty(endCalculationDate) ? string.Empty : $"endCalculationDate={endCalculationDate}";

            var result = await ReturnObjectAsync<object>(token, HttpMethod.Get, $"financial/v3.0/merchants/{merchantId}/settlements?{stringParams}", null);
            return result;
        }

        public async Task<string> DownloadReconciliationFile(string url, string localPath)
        {
            // The folder and any missing parents are created, and an existing folder is left as it
            // is.
            System.IO.Directory.CreateDirectory(localPath);
            byte[] array = await ReadByteArrayFromUrlAsync(url);
            // The file name is the last segment of the URL path without its query, with colons
            // turned into underscores, so .../files/a:b.csv?x=1 is saved as a_b.csv. A file of
            // that name that already exists is overwritten.
            string filename = new Uri(url).LocalPath.Split('/').Last().Replace(":", "_");
            string filePath = Path.Combine(localPath, filename);
            File.WriteAllBytes(filePath, array);
            return filePath;
        }

        public async Task<SendResult> GenerateReconciliationOnDemand(string token, string merchantId, string competence)
        {
            var data = new ReconciliationOnDemandRequest
            {
                Competence = competence
            };

            // The type argument is inferred from the request object, which becomes the POST body.
            var result = await ReturnObjectAsync(token, HttpMethod.Post, $"financial/v3.0/merchants/{merchantId}/reconciliation/on-demand", data);
            return result;
        }

        public async Task<SendResult> GetReconciliationOnDemandStatus(string token, string merchantId, string requestId)
        {
            // Reads the status of a request made by GenerateReconciliationOnDemand by appending
            // requestId to that same on-demand path.
            var result = await ReturnObjectAsync<object>(token, HttpMethod.Get, $"financial/v3.0/merchants/{merchantId}/reconciliation/on-demand" + "/" + requestId, null);
            return result;
        }
    }
}
