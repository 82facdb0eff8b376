/*
 * Reply to a send-email request: a Success flag and an accompanying Message.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class SendEmailResponse
        : Response
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
