/*
 * Looks up a postal code through a SOAP call. It wraps the number in a consultaCEP envelope and
 * posts it to the address that CepEnderecoHost.Url resolves. It then reads the first return
 * element and copies its child elements into an EnderecoWsModel. Any thrown exception comes back
 * inside the SingleResponse instead of propagating.
 */
using Consumer.CommonObjects.Responses;
using System;
using System.Xml;

namespace CALVONO.Common.CepEndereco
{
    public class Correios : ICepEnderecoProvider
    {
        const string UrlWs = "https://apps.correios.com.br/SigepMasterJPA/AtendeClienteService/AtendeCliente";

        public SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep)
        {
            try
            {
                string envelope =
                    "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:cli=\"http://cliente.bean.master.sigep.bsb.correios.com.br/\">" +
                    "<soapenv:Header/><soapenv:Body><cli:consultaCEP><cep>" + Helper.RetornaNumerosApenas(cep) + "</cep></cli:consultaCEP></soapenv:Body></soapenv:Envelope>";

                var xml = new XmlDocument();
                xml.LoadXml(WebServiceSoapHelper.CallWebService(CepEnderecoHost.Url(UrlWs), envelope));
                // XmlNodeList's indexer yields null when no return element exists, and the next
                // check turns that into a not-found reply.
                XmlNode retorno = xml.GetElementsByTagName("return")[0];
                if (retorno == null)
                    return new SingleResponse<EnderecoWsModel>(false, "CEP não encontrado.");

                return new SingleResponse<EnderecoWsModel>(new EnderecoWsModel
                {
                    Cep = retorno["cep"]?.InnerText,
                    Logradouro = retorno["end"]?.InnerText,
                    Bairro = retorno["bairro"]?.InnerText,
                    Cidade = retorno["cidade"]?.InnerText,
                    UF = retorno["uf"]?.InnerText
                });
            }
            catch (Exception ex)
            {
                return new SingleResponse<EnderecoWsModel>(ex);
            }
        }
    }
}
