/*
 * JSON POST request, authenticated with a bearer token, that reports a server's details for an
 * activation id: hostname, database path, and Ethernet and wireless IP addresses.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class SaveCustomerInfoServerRequest 
        : Request
    {
        public string ActivationId { get; set; }
        public string Hostname { get; set; }
        public string PathDatabase { get; set; }
        public string IpEthernet { get; set; }
        public string IpWireless { get; set; }

        /// <summary>
        /// ipWireless is optional and stays null when omitted; the other arguments are stored as
        /// given, without checks.
        /// </summary>
        public SaveCustomerInfoServerRequest(string accessToken, string activationId, string hostname, string pathDatabase, string ipEthernet, string ipWireless = null)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);

            ActivationId = activationId;
            Hostname = hostname;
            PathDatabase = pathDatabase;
            IpEthernet = ipEthernet;
            IpWireless = ipWireless;
        }
    }
}
