using Consumer.CommonObjects.Responses;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Text;

namespace CALVONO.Common.CepEndereco
{
    public class RepublicaVirtual : ICepEnderecoProvider
    {
        const string UrlWs = "http://cep.republicavirtual.com.br/web_cep.php?formato=json&cep=";

        public SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep)
        {
            try
            {
                string numeros = Helper.RetornaNumerosApenas(cep);
                string json;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    json = client.DownloadString(CepEnderecoHost.Url(UrlWs + numeros));
                }

                // resultado: 1 = cep completo, 2 = cep único da cidade, 0 = não encontrado.
                JObject retorno = JObject.Parse(json);
                if ((string)retorno["resultado"] != "1" && (string)retorno["resultado"] != "2")
                    return new SingleResponse<EnderecoWsModel>(false, "CEP não encontrado.");

                return new SingleResponse<EnderecoWsModel>(new EnderecoWsModel
                {
                    Cep = numeros,
                    Logradouro = ((string)retorno["tipo_logradouro"] + " " + (string)retorno["logradouro"]).Trim(),
                    Bairro = (string)retorno["bairro"],
                    Cidade = (string)retorno["cidade"],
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
