// Stand-in for the Google Maps Geocoding API that 018 MapasApi calls under the MapasApiUrlBase setting
// (geocode/json?address=...&key=... or ?place_id=...&key=...), for the delivery fee (040 TaxaEntregaService) and the
// addresses of the Comanda and Cardapio. The address searched is matched against the stand-in's data file
// (Enderecos): its street and city give an exact match; a street whose CEP differs, a CEP alone or a city alone give
// a partial match (partial_match); nothing gives ZERO_RESULTS, and a request without a key REQUEST_DENIED.
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class ServicoMapas : ServicoLocal
    {
        public ServicoMapas(int porta) : base(porta)
        {
        }

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            if (!pedido.Url.AbsolutePath.EndsWith("/geocode/json"))
                return null;
            if (string.IsNullOrEmpty(pedido.QueryString["key"]))
                return Status("REQUEST_DENIED", "You must use an API key to authenticate each request.");

            Endereco endereco;
            bool parcial;
            var placeId = pedido.QueryString["place_id"];
            if (placeId != null)
            {
                endereco = Enderecos.Todos.FirstOrDefault(e => "local-" + e.Cep == placeId);
                parcial = false;
            }
            else
                endereco = Localizar(pedido.QueryString["address"] ?? "", out parcial);

            if (endereco == null)
                return Status("ZERO_RESULTS", null);

            var resultado = new JObject
            {
                ["address_components"] = new JArray(
                    Componente(endereco.Logradouro, endereco.Logradouro, "route"),
                    Componente(endereco.Bairro, endereco.Bairro, "sublocality"),
                    Componente(endereco.Cidade, endereco.Cidade, "administrative_area_level_2"),
                    Componente(endereco.UF, endereco.UF, "administrative_area_level_1"),
                    Componente(endereco.Cep.Substring(0, 5) + "-" + endereco.Cep.Substring(5), endereco.Cep, "postal_code")),
                ["formatted_address"] = $"{endereco.Logradouro} - {endereco.Bairro}, {endereco.Cidade} - {endereco.UF}, {endereco.Cep.Substring(0, 5)}-{endereco.Cep.Substring(5)}, Brasil",
                ["geometry"] = new JObject
                {
                    ["location"] = new JObject { ["lat"] = endereco.Latitude, ["lng"] = endereco.Longitude },
                    ["location_type"] = parcial ? "APPROXIMATE" : "GEOMETRIC_CENTER"
                },
                ["partial_match"] = parcial,
                ["place_id"] = "local-" + endereco.Cep,
                ["types"] = new JArray("route")
            };
            return new Resposta(200, new JObject { ["results"] = new JArray(resultado), ["status"] = "OK" }.ToString());
        }

        /// <summary>
        /// O endereço do texto buscado (ex.: "Rua A, 10 - Cidade - UF, 12345678"): a rua e a cidade do texto, com o CEP
        /// do texto quando há; senão a rua de outro CEP, o CEP ou a cidade, como parcial.
        /// </summary>
        private static Endereco Localizar(string busca, out bool parcial)
        {
            var texto = Enderecos.Normalizar(busca);
            var cep = Regex.Match(busca, @"\b([0-9]{5})-?([0-9]{3})\b");
            var digitosCep = cep.Success ? cep.Groups[1].Value + cep.Groups[2].Value : null;

            var ruas = Enderecos.Todos.Where(e => texto.Contains(Enderecos.Normalizar(e.Logradouro)) && texto.Contains(Enderecos.Normalizar(e.Cidade))).ToList();
            var rua = ruas.FirstOrDefault(e => digitosCep == null || e.Cep == digitosCep);
            if (rua != null)
            {
                parcial = false;
                return rua;
            }

            parcial = true;
            return ruas.FirstOrDefault()
                ?? Enderecos.PorCep(digitosCep)
                ?? Enderecos.Todos.FirstOrDefault(e => texto.Contains(Enderecos.Normalizar(e.Cidade)));
        }

        private static JObject Componente(string nome, string abreviado, string tipo) =>
            new JObject { ["long_name"] = nome, ["short_name"] = abreviado, ["types"] = new JArray(tipo) };

        private static Resposta Status(string status, string mensagem)
        {
            var corpo = new JObject { ["results"] = new JArray(), ["status"] = status };
            if (mensagem != null)
                corpo["error_message"] = mensagem;
            return new Resposta(200, corpo.ToString());
        }
    }
}
