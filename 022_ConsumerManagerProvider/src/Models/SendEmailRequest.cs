/*
 * JSON POST request for an email with recipient, subject, content and type; its three constructors
 * chain, each building on the one below it.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
    public class SendEmailRequest 
        : Request
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Content { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Runs the parameterless constructor, then adds the bearer token, and only then sets the
        /// message fields.
        /// </summary>
        public SendEmailRequest(string accessToken, string to, string subject, string content, string type) : this(accessToken)
        {
            To = to;
            Subject = subject;
            Content = content;
            Type = type;
        }

        public SendEmailRequest(string accessToken) : this()
        {
            AddBearerAuthentication(accessToken);
        }

        public SendEmailRequest()
        {
            Method = RequestMethod.Post;
            ContentType = ContentType.Json;
        }
    }
}
