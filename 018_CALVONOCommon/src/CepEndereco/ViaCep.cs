using Consumer.CommonObjects.Responses;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Text;

namespace CALVONO.Common.CepEndereco
{
    public class ViaCep : ICepEnderecoProvider
    {
        const string UrlWs = "https://viacep.com.br/ws/{0}/json/";

        public SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep)
        {
            try
            {
                string json;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    json = client.DownloadString(CepEnderecoHost.Url(String.Format(UrlWs, Helper.RetornaNumerosApenas(cep))));
                }

                // CEP inexistente volta como {"erro": true}.
                JObject retorno = JObject.Parse(json);
                if (retorno["erro"] != null)
                    return new SingleResponse<EnderecoWsModel>(false, "CEP não encontrado.");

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
