/*
 * Adds a bearer Authorization header to each request the factories build, using the API key that
 * PaymentHubConfigurations picks for the current environment.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;

namespace CALVONO.Common.PaymentHub.Helpers
{
    public static class HttpRequestMessageHelper
    {
        public static void AddHeaders(ref HttpRequestMessage message)
        {
            message.Headers.Add("Authorization", "Bearer " + PaymentHubConfigurations.PaymentHubApiKey);
        }
    }
}
