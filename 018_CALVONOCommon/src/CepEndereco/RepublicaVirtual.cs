/*
 * Fetches a postal code as JSON through CepEnderecoHost.Baixar and maps the reply into an
 * EnderecoWsModel. Exceptions are returned inside the response rather than thrown.
 */
using Consumer.CommonObjects.Responses;
using Newtonsoft.Json.Linq;
using System;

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
                // resultado: 1 = cep completo, 2 = cep único da cidade, 0 = não encontrado.
                JObject retorno = JObject.Parse(CepEnderecoHost.Baixar(UrlWs + numeros));
                // A missing resultado key casts to null, which also falls into the not-found
                // branch.
                if ((string)retorno["resultado"] != "1" && (string)retorno["resultado"] != "2")
                    return new SingleResponse<EnderecoWsModel>(false, "CEP não encontrado.");

                // Cep echoes the digits that were sent, not a reply field. Logradouro joins the
                // street type and name, then trims them. For example, "Rua" and "Augusta" give
                // "Rua Augusta", and a null type gives "Augusta", because null concatenates as
                // empty.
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
