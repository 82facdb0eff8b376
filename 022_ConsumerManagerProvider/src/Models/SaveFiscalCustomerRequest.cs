/*
 * JSON POST request, authenticated with a bearer token, carrying a customer's fiscal settings: the
 * TecnoSpeedGroup, TecnoSpeedUser and TecnoSpeedPassword values plus NfceCscId, NfceCscToken,
 * SatSignAc and SatActivationId.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class SaveFiscalCustomerRequest 
        : Request
    { 
        public string TecnoSpeedGroup { get; set; }
        public string TecnoSpeedUser { get; set; }
        public string TecnoSpeedPassword { get; set; }
        public string NfceCscId { get; set; }
        public string NfceCscToken { get; set; }
        public string SatSignAc { get; set; }
        public string SatActivationId { get; set; }

        /// <summary>
        /// Only the three TecnoSpeed values are required; the four trailing ones default to null,
        /// so a caller can, for example, pass only the Nfce pair and leave both Sat values null.
        /// </summary>
        public SaveFiscalCustomerRequest(string accessToken, string tecnoSpeedGroup, string tecnoSpeedUser, string tecnoSpeedPassword, string nfceCscId = null, string nfceCscToken = null, string satSignAc = null, string satActivationId = null)
        {
            ContentType = ContentType.Json;
            Method = RequestMethod.Post;
            AddBearerAuthentication(accessToken);

            TecnoSpeedGroup = tecnoSpeedGroup;
            TecnoSpeedUser = tecnoSpeedUser;
            TecnoSpeedPassword = tecnoSpeedPassword;
            NfceCscId = nfceCscId;
            NfceCscToken = nfceCscToken;
            SatSignAc = satSignAc;
            SatActivationId = satActivationId;
        }
    }
}
