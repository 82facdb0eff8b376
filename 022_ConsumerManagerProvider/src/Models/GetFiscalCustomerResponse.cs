/*
 * Reply with a fiscal customer's record id and a set of string settings grouped by prefix:
 * TecnoSpeed group, user and password, two Nfce values and two Sat values.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class GetFiscalCustomerResponse : Response
    {
        public int Id { get; set; }
        public string TecnoSpeedGroup { get; set; }
        public string TecnoSpeedUser { get; set; }
        public string TecnoSpeedPassword { get; set; }
        public string NfceCscId { get; set; }
        public string NfceCscToken { get; set; }
        public string SatSignAc { get; set; }
        public string SatActivationId { get; set; }
    }
}
