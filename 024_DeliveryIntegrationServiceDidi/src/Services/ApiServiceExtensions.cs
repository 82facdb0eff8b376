/*
 * Extension helpers that put a Bearer Authorization header on an outgoing request and wrap a
 * string as UTF-8 JSON request content.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text;

namespace DeliveryIntegration.Service.Didi.Services
{
    public static class ApiServiceExtensions
    {
        // Adicionar token aos cabeçalhos
        public static void AddBearerToken(this HttpRequestMessage request, string accessToken)
        {
            // Replaces any Authorization value already set on the request.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }
        public static HttpContent CreateJsonContent(this string self)
        {
            return new StringContent(self, Encoding.UTF8, "application/json");
        }
    }
}
