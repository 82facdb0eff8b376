/*
 * Sends HTTP requests to a maps web API for geocoding and distance lookups, using one HttpClient
 * and one API key per instance. Address geocoding asks ObterVariacoesEndereco for an ordered list
 * of address strings and sends each through ObterGoogleGeoCodeAsync until one returns a result
 * without partial_match; a lookup by place id sends a single request. The geocoding methods report
 * failures through SingleResponse instead of throwing, while ObterDistancia returns null.
 */
namespace CALVONO.Common.Mapas
{
    using Consumer.CommonObjects.Responses;
    using Newtonsoft.Json;
    using CALVONO.Common.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;

    public class MapasApi
    {
        /// <summary>
        /// Read once when the class is first used; the app setting overrides the default base URL,
        /// and routes are appended to it directly, so the value must end with a slash.
        /// </summary>
        static public string UrlBase = System.Configuration.ConfigurationManager.AppSettings["MapasApiUrlBase"] ?? "https://maps.googleapis.com/maps/api/";
        static public string UrlParamLanguage = "&language=pt-br";

        private System.Net.Http.HttpClient client;

        public string ApiKey { get; set; }

        public MapasApi(string apiKey)
        {
            // In sandbox mode the apiKey argument is ignored and MapKeys.SandboxConsumer is used.
            ApiKey = Sandbox.IsSandbox ? MapKeys.SandboxConsumer : apiKey;

            client = new System.Net.Http.HttpClient();
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Builds a GET to geocode/json with the search value URL-encoded under the given parameter
        /// name, followed by the key and the language suffix. It throws on an empty ApiKey and on
        /// any non-success HTTP status, putting the status and body in the message; both public
        /// callers catch these.
        /// </summary>
        private async Task<GoogleGeoCodeResponse> ObterGoogleGeoCodeAsync(String geocoderRequestParameter, String search)
        {
            GoogleGeoCodeResponse response = null;

            if (!String.IsNullOrEmpty(ApiKey))
            {
                string route = "geocode/json";
                string path = UrlBase + route + "?" + geocoderRequestParameter + "=" + System.Net.WebUtility.UrlEncode(search) + "&key=" + ApiKey + UrlParamLanguage;

                System.Net.Http.HttpResponseMessage httpResponse = await client.GetAsync(path);
                if (httpResponse.IsSuccessStatusCode)
                {
                    // A success HTTP status does not by itself mean the lookup found anything,
                    // which is why callers still check response.status.
                    response = await httpResponse.Content.ReadAsAsync<GoogleGeoCodeResponse>();
                }
                else
                {
                    throw new Exception("Erro " + httpResponse.StatusCode + ": " + await httpResponse.Content.ReadAsStringAsync());
                }
            }
            else
            {
                throw new Exception("ApiKey não informada.");
            }

            return response;
        }

        /// <summary>
        /// Obtém as coordenadas do endereço informado
        /// </summary>
        public async Task<SingleResponse<Result>> ObterLatitudeLongitudeAsync(string logradouro, string numero, string bairro, string cidade, string uf, string cep)
        {
            // Starts as a failure so that, if no variant returns "OK", the caller sees the error
            // status of the last variant tried.
            SingleResponse<Result> retorno = new SingleResponse<Result>() { Success = false };
            // Holds the last result flagged partial_match; it is the same object as retorno, so a
            // later "OK" variant overwrites its Model.
            SingleResponse<Result> ultimoSucesso = null;
            try
            {
                // Gera variações do endereço para aumentar a precisão.
                var variacoes = ObterVariacoesEndereco(logradouro, numero, bairro, cidade, uf, cep);

                // Variants are tried in order, and the first result without partial_match ends the
                // search at once; if every "OK" result is partial, the last one is returned after
                // the loop.
                foreach (var variacao in variacoes)
                {
                    // Obtém o resultado.
                    var response = await ObterGoogleGeoCodeAsync("address", variacao);

                    if (response != null)
                    {
                        // The status comparison ignores case, and only the first of the returned
                        // results is kept.
                        if (response.status.ToUpper() == "OK")
                        {
                            retorno.Success = true;
                            retorno.Model = response.results.FirstOrDefault();

                            // Se não houver true partial_match retorna os valores encontrados.
                            if (!(retorno.Model.partial_match))
                            {
                                return retorno;
                            }
                            else
                            {
                                ultimoSucesso = retorno;
                            }
                        }
                        else
                        {
                            retorno.ErrorMessage = response.status;
                        }
                    }
                    else
                    {
                        retorno.ErrorMessage = "Retorno inválido.";
                    }
                }
            }
            catch (Exception exc)
            {
                retorno.Success = false;
                retorno.ErrorMessage = "Exception: " + exc.RetornaExcecaoDetalhadaComInner();
            }

            // Returns ultimoSucesso when any variant gave a partial match, otherwise retorno with
            // the latest error message.
            return ultimoSucesso ?? retorno;
        }

        /// <summary>
        /// Obtém as coordenadas de endereço (rua) pelo id do endereço
        /// </summary>
        public async Task<SingleResponse<Result>> ObterLatitudeLongitudeAsync(string placeId)
        {
            // Sends one request with no variants; Success is set true only when the status is
            // "OK".
            SingleResponse<Result> retorno = new SingleResponse<Result>();
            try
            {
                // Uses the place_id parameter instead of address, so no variants are tried.
                GoogleGeoCodeResponse response = await ObterGoogleGeoCodeAsync("place_id", placeId);

                if (response != null)
                {
                    if (response.status.ToUpper() == "OK")
                    {
                        retorno.Success = true;
                        retorno.Model = response.results.FirstOrDefault();
                    }
                    else
                    {
                        retorno.ErrorMessage = response.status;
                    }
                }
                else
                {
                    retorno.ErrorMessage = "Retorno inválido.";
                }
            }
            catch (Exception exc)
            {
                retorno.Success = false;
                retorno.ErrorMessage = "Exception: " + exc.RetornaExcecaoDetalhadaComInner();
            }

            return retorno;
        }

        /// <summary>
        /// With cep and bairro both present there are four strings: street, number, city, state and
        /// cep; the same without cep; then both again with bairro after the number. Without cep
        /// only the two cep-less strings are produced, and without bairro only the first pair. Null
        /// parts concatenate as empty text.
        /// </summary>
        private List<string> ObterVariacoesEndereco(string logradouro, string numero, string bairro, string cidade, string uf, string cep)
        {
            List<string> retorno = new List<string>();

            // Um logradouro com cep específico devolve resupertos que não podem ser inferidos pelo cep, mas por outros valores do cep.
            // Por isso, tentando somente o cep retorna match mais assertivos.
            if (!String.IsNullOrEmpty(cep))
            {
                retorno.Add(logradouro + ", " + numero + " - " + cidade + " - " + uf + ", " + cep);
            }
            retorno.Add(logradouro + ", " + numero + " - " + cidade + " - " + uf);

            // OBS: Consultando o bairro junto retorna valores incorretos. Por isso, a consulta inicial é sem o bairro.
            // Inclusão do bairro na busca tanto com cep quanto sem cep para fiinalizar a tentativa de encontrar o endereço
            if (!String.IsNullOrEmpty(bairro))
            {
                if (!String.IsNullOrEmpty(cep))
                {
                    retorno.Add(logradouro + ", " + numero + " - " + bairro + " - " + cidade + " - " + uf + ", " + cep);
                }
                retorno.Add(logradouro + ", " + numero + " - " + bairro + " - " + cidade + " - " + uf);
            }

            // The comparison ignores case but not accents, so only the unaccented spelling
            // matches; reversing puts the bairro variants first and the bairro-less string with
            // cep last.
            if (!String.IsNullOrEmpty(cidade) && cidade.Equals("brasilia", StringComparison.InvariantCultureIgnoreCase))
            {
                retorno.Reverse();
            }

            return retorno;
        }

        /// <summary>
        /// Blocks on the request and the body read through Result, and returns null when ApiKey is
        /// empty or the HTTP status is not a success.
        /// </summary>
        public DistanceMatrixResponse ObterDistancia(String origem, String destino)
        {
            if (!String.IsNullOrEmpty(this.ApiKey))
            {
                string route = "distancematrix/json";
                String path = UrlBase + route + "?origins=" + origem.Replace(" ", "+") + "&destinations=" + destino.Replace(" ", "+") + "&key=" + this.ApiKey;

                System.Net.Http.HttpResponseMessage response = client.GetAsync(path).Result;
                if (response.IsSuccessStatusCode)
                {
                    return response.Content.ReadAsAsync<DistanceMatrixResponse>().Result;
                }
            }

            return null;
        }
    }
}
