/*
 * JSON PUT request, authenticated with a bearer token, that identifies a customer by numeric id
 * and main document, with an optional contract code.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models.TecnoSpeedManager
{
    public class ActivateLicenseTecnoSpeedRequest 
        : Request
    {
        public long CustomerId { get; set; }
        public string MainDocument { get; set; }
        public int? ContractCode { get; set; }

        /// <summary>
        /// contractCode defaults to null (the default of int?), so ContractCode stays null unless a
        /// code is passed.
        /// </summary>
        public ActivateLicenseTecnoSpeedRequest(string accessToken, long customerId, string mainDocument, int? contractCode = default)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Put;
            AddBearerAuthentication(accessToken);

            MainDocument = mainDocument;
            CustomerId = customerId;
            ContractCode = contractCode;
        }
    }
}
