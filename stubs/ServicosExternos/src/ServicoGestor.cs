// Stand-in for the management API (012 ManagerApi through 022 ManagerClient, at the MANAGER_API_ADDRESS environment
// variable, with /api/v1): utils/get-current-datetime answers this machine's clock (UTC); every other route
// (the customer account, computers, subscriptions and licence packages, up-sell offers, e-mail) always refuses, so
// no licence or subscription is ever granted here.
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class ServicoGestor : ServicoLocal
    {
        public ServicoGestor(int porta) : base(porta)
        {
        }

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            if (pedido.Url.AbsolutePath.EndsWith("/api/v1/utils/get-current-datetime") && pedido.HttpMethod == "GET")
                return new Resposta(200, JsonConvert.SerializeObject(DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss")));
            if (pedido.Url.AbsolutePath.Contains("/api/v1/"))
                return new Resposta(403, new JObject { ["message"] = "Não há licença nem assinatura para este cliente." }.ToString());
            return null;
        }
    }
}
