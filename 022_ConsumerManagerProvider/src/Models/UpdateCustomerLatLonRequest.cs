/*
 * JSON PUT request, authenticated with a bearer token, carrying a customer's Lat and Lon as
 * decimals; the values are stored without range checks.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class UpdateCustomerLatLonRequest 
        : Request
    { 
        public decimal Lat { get; set; }
        public decimal Lon { get; set; }

        public UpdateCustomerLatLonRequest(string accessToken, decimal lat, decimal lon) 
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Put;
            AddBearerAuthentication(accessToken);

            Lat = lat;
            Lon = lon;
        }
    }
}
