/*
 * Authenticated form-encoded GET carrying a merchant id and several optional lookup fields: area
 * identifiers, a zip code search flag, address parts and coordinates.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics
{
    public class GetMerchantDeliveryAreaByCustomerRequest : Request
    {
        public GetMerchantDeliveryAreaByCustomerRequest(string merchantId, string accessToken) : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantDeliveryAreaByCustomerRequest(string accessToken)
        {
            Method = RequestMethod.GET;
            ContentType = ContentType.URL_ENCODED_FORM;
            AddBearerAuthentication(accessToken);
        }

        public string MerchantId { get; set; }

        public string AreaId { get; set; }

        /// <summary>
        /// ExternalId, SearchByZipCode, Latitude and Longitude are nullable, so values left unset
        /// stay null rather than becoming zero or false.
        /// </summary>
        public int? ExternalId { get; set; }

        public bool? SearchByZipCode { get; set; }

        public string ZipCode { get; set; }

        public string Number { get; set; }
        public string City { get; set; }
        public string State { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }
    }
}
