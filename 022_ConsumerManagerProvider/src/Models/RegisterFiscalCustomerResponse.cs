/*
 * Reply for fiscal customer registration, carrying only a success flag and a message.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class RegisterFiscalCustomerResponse : Response
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
