using System.Net.Http;

namespace Consumer.Core.Providers.Customizations
{
    /// <summary>
    /// IHttpClientFactory for callers without dependency injection: every client shares one
    /// handler, so connections are reused and not left open per call.
    /// </summary>
    public class CustomHttpClientFactory : IHttpClientFactory
    {
        private static readonly HttpClientHandler Handler = new HttpClientHandler();

        public HttpClient CreateClient(string name)
        {
            return new HttpClient(Handler, false);
        }
    }
}
