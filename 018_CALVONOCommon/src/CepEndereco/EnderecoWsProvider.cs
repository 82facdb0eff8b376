using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace CALVONO.Common.CepEndereco
{
    public enum EnderecoWsProvider
    {
        Correios,
        RepublicaVirtual,
        ViaCep
    }

    internal static class CepEnderecoHost
    {
        /// <summary>
        /// Com o setting CepEnderecoHost (ex: http://127.0.0.1:8080) a consulta vai a esse host, com o
        /// mesmo caminho; sem ele fica o endereço do próprio WS.
        /// </summary>
        internal static string Url(string urlWs)
        {
            string host = ConfigurationManager.AppSettings["CepEnderecoHost"];
            if (String.IsNullOrEmpty(host))
                return urlWs;
            return host.TrimEnd('/') + new Uri(urlWs).PathAndQuery;
        }

        internal static string Baixar(string urlWs)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(Url(urlWs));
            }
        }
    }
}
