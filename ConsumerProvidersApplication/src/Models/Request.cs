using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Consumer.Providers.Application.Models
{
    /// <summary>
    /// Base of every provider request: the public properties of the derived class are the fields
    /// sent; the members here say where and how, and are never sent as fields.
    /// </summary>
    public abstract class Request
    {
        private string _accessToken;
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        [JsonIgnore]
        public string ResourceUrl { get; set; }

        [JsonIgnore]
        public RequestMethod Method { get; set; }

        [JsonIgnore]
        public ContentType ContentType { get; set; }

        internal string AccessToken => _accessToken;

        internal IDictionary<string, string> Headers => _headers;

        public void AddHeader(string name, string value)
        {
            _headers[name] = value;
        }

        public void AddBearerAuthentication(string accessToken)
        {
            _accessToken = accessToken;
        }

        public bool HasAuthentication()
        {
            return !string.IsNullOrEmpty(_accessToken);
        }
    }
}
