/*
 * Fetches a postal code as JSON from a URL built by inserting the digits into a template. It maps
 * the reply into an EnderecoWsModel, taking the city from localidade. Exceptions come back inside
 * the response.
 */
using Consumer.CommonObjects.Responses;
using Newtonsoft.Json.Linq;
using System;

namespace CALVONO.Common.CepEndereco
{
    public class ViaCep : ICepEnderecoProvider
    {
        const string UrlWs = "https://viacep.com.br/ws/{0}/json/";

        public SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep)
        {
            try
            {
                // CEP inexistente volta como {"erro": true}.
                JObject retorno = JObject.Parse(CepEnderecoHost.Baixar(String.Format(UrlWs, Helper.RetornaNumerosApenas(cep))));
                // The presence of the key is enough, whatever its value.
                if (retorno["erro"] != null)
                    return new SingleResponse<EnderecoWsModel>(false, "CEP não encontrado.");

                // Cep is read from the reply and passed through the same helper as the input.
                return new SingleResponse<EnderecoWsModel>(new EnderecoWsModel
                {
                    Cep = Helper.RetornaNumerosApenas((string)retorno["cep"]),
                    Logradouro = (string)retorno["logradouro"],
                    Bairro = (string)retorno["bairro"],
                    Cidade = (string)retorno["localidade"],
                    UF = (string)retorno["uf"]
                });
            }
            catch (Exception ex)
            {
                return new SingleResponse<EnderecoWsModel>(ex);
            }
        }
    }
}
