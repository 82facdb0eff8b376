/*
 * RequestAsync serializes the request to a JSON element, so the fields sent are its public
 * properties under web naming, without nulls or JsonIgnore members. The method and ContentType
 * then decide whether those fields go in the query string, a JSON body or a form body. Headers and
 * the bearer token are added next. LerResposta reads the reply, and the response keeps the status
 * code, the raw body and an error text filled in when missing.
 */
using Consumer.Providers.Application.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Providers.Application.Services
{
    /// <summary>
    /// Sends a Request to its ResourceUrl and reads the reply into a Response. A reply with an
    /// error status is returned, not thrown; only transport failures throw.
    /// </summary>
    public abstract class BaseService : IBaseService
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web) { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

        private readonly IHttpClientFactory _clientFactory;
        private readonly ILogger _logger;

        protected BaseService(IHttpClientFactory clientFactory, ILogger logger, Action<IBaseService> initOptions = null)
        {
            _clientFactory = clientFactory;
            _logger = logger;

            // The callback runs inside the base constructor, so anything a derived constructor
            // body assigns is not yet set when it runs.
            initOptions?.Invoke(this);
        }

        protected async Task<TResponse> RequestAsync<TRequest, TResponse>(TRequest request, CancellationToken cancellationToken)
            where TRequest : Request
            where TResponse : Response, new()
        {
            var client = _clientFactory.CreateClient(GetType().Name);
            var campos = JsonSerializer.SerializeToElement(request, request.GetType(), JsonOptions);
            // Only Json and JsonUTF, with their aliases, count as JSON; Form, FormUrlEncoded and
            // QueryString all take the name=value path.
            var json = request.ContentType == ContentType.Json || request.ContentType == ContentType.JsonUTF;
            var url = request.ResourceUrl;

            using (var message = new HttpRequestMessage(ObterMetodo(request.Method), url))
            {
                // GET has no body: its fields go in the query string, as do a DELETE's sent as a form.
                if (request.Method == RequestMethod.Get || (request.Method == RequestMethod.Delete && !json))
                {
                    var query = string.Join("&", ListarPares(campos).Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));
                    // A URL that already has a query is extended with &: a URL ending in ?v=1 with
                    // field page=2 becomes ?v=1&page=2. No fields leaves the URL unchanged.
                    if (query.Length > 0)
                        message.RequestUri = new Uri(url + (url.Contains("?") ? "&" : "?") + query);
                }
                else if (json)
                {
                    // Used for POST, PUT and JSON DELETE; the element already lacks nulls and
                    // ignored members, so its raw text is the body.
                    message.Content = new StringContent(campos.GetRawText(), Encoding.UTF8, "application/json");
                }
                else
                {
                    // Form body for POST and PUT with any non-JSON ContentType, QueryString
                    // included.
                    message.Content = new FormUrlEncodedContent(ListarPares(campos));
                }

                foreach (var header in request.Headers)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);

                if (request.HasAuthentication())
                    message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", request.AccessToken);

                _logger?.LogDebug("{Method} {Url}", message.Method, message.RequestUri);

                using (var httpResponse = await client.SendAsync(message, cancellationToken).ConfigureAwait(false))
                {
                    var body = httpResponse.Content == null ? null : await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);

                    var response = LerResposta<TResponse>(body);
                    response.StatusCode = httpResponse.StatusCode;

                    // Error text order: a parsed ErrorMessage, then Message, then the body, then
                    // the reason phrase. A 500 with plain body "boom" gets ErrorMessage "boom".
                    if (response.HasError() && string.IsNullOrEmpty(response.ErrorMessage))
                        response.ErrorMessage = response.Message ?? (string.IsNullOrWhiteSpace(body) ? httpResponse.ReasonPhrase : body);

                    return response;
                }
            }
        }

        private static TResponse LerResposta<TResponse>(string body) where TResponse : Response, new()
        {
            TResponse response = null;
            // Only bodies starting with { are parsed, so arrays, plain text and empty bodies give
            // a blank TResponse.
            if (body != null && body.TrimStart().StartsWith("{"))
            {
                try
                {
                    response = JsonSerializer.Deserialize<TResponse>(body, JsonOptions);
                }
                catch (JsonException)
                {
                    // A body that doesn't fit the response type: only the status and the text are kept.
                }
            }

            response = response ?? new TResponse();
            response.JsonResponse = body;
            return response;
        }

        private static IEnumerable<KeyValuePair<string, string>> ListarPares(JsonElement campos)
        {
            foreach (var campo in campos.EnumerateObject())
            {
                // Arrays become repeated pairs, so tags ["a","b"] gives tags=a and tags=b. Strings
                // go out unquoted, while numbers, booleans and nested objects go out as raw JSON
                // text.
                var valores = campo.Value.ValueKind == JsonValueKind.Array ? campo.Value.EnumerateArray().ToList() : new List<JsonElement> { campo.Value };
                foreach (var valor in valores)
                {
                    if (valor.ValueKind == JsonValueKind.Null || valor.ValueKind == JsonValueKind.Undefined)
                        continue;

                    yield return new KeyValuePair<string, string>(campo.Name, valor.ValueKind == JsonValueKind.String ? valor.GetString() : valor.GetRawText());
                }
            }
        }

        private static HttpMethod ObterMetodo(RequestMethod method)
        {
            switch (method)
            {
                case RequestMethod.Post: return HttpMethod.Post;
                case RequestMethod.Put: return HttpMethod.Put;
                case RequestMethod.Delete: return HttpMethod.Delete;
                // Any unlisted value, including an out-of-range cast, falls back to GET.
                default: return HttpMethod.Get;
            }
        }
    }
}
