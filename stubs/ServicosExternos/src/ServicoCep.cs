// Stand-in for the three CEP web services that 018 CepEnderecoService tries in turn, all on the host of the
// CepEnderecoHost setting: Correios SigepMaster (SOAP consultaCEP), RepublicaVirtual (web_cep.php) and ViaCep
// (/ws/{cep}/json/). Each answers the address of a CEP from the stand-in's data file (Enderecos) in its own format,
// and an unknown CEP with that service's not-found answer.
using System.Net;
using System.Security;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class ServicoCep : ServicoLocal
    {
        public ServicoCep(int porta) : base(porta)
        {
        }

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var caminho = pedido.Url.AbsolutePath;
            if (caminho.EndsWith("/AtendeClienteService/AtendeCliente"))
                return Correios(Regex.Match(corpo, "<cep>([^<]*)</cep>").Groups[1].Value);
            if (caminho.EndsWith("/web_cep.php"))
                return RepublicaVirtual(pedido.QueryString["cep"]);
            var viaCep = Regex.Match(caminho, "^/ws/([^/]*)/json/?$");
            if (viaCep.Success)
                return ViaCep(viaCep.Groups[1].Value);
            return null;
        }

        private static Resposta Correios(string cep)
        {
            const string envelope = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>{0}</soap:Body></soap:Envelope>";
            var endereco = Enderecos.PorCep(cep);
            if (endereco == null)
                return new Resposta(500, string.Format(envelope, "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>CEP NAO ENCONTRADO</faultstring></soap:Fault>"), "text/xml");

            return new Resposta(200, string.Format(envelope,
                "<ns2:consultaCEPResponse xmlns:ns2=\"http://cliente.bean.master.sigep.bsb.correios.com.br/\"><return>"
                + $"<bairro>{SecurityElement.Escape(endereco.Bairro)}</bairro><cep>{endereco.Cep}</cep><cidade>{SecurityElement.Escape(endereco.Cidade)}</cidade>"
                + $"<complemento2></complemento2><end>{SecurityElement.Escape(endereco.Logradouro)}</end><uf>{endereco.UF}</uf></return></ns2:consultaCEPResponse>"), "text/xml");
        }

        private static Resposta RepublicaVirtual(string cep)
        {
            var endereco = Enderecos.PorCep(cep);
            if (endereco == null)
                return new Resposta(200, new JObject { ["resultado"] = "0", ["resultado_txt"] = "sucesso - cep não encontrado" }.ToString());

            // O tipo (Rua, Avenida...) vem à parte do nome do logradouro.
            var partes = endereco.Logradouro.Split(new[] { ' ' }, 2);
            return new Resposta(200, new JObject
            {
                ["resultado"] = "1",
                ["resultado_txt"] = "sucesso - cep completo",
                ["uf"] = endereco.UF,
                ["cidade"] = endereco.Cidade,
                ["bairro"] = endereco.Bairro,
                ["tipo_logradouro"] = partes[0],
                ["logradouro"] = partes.Length > 1 ? partes[1] : ""
            }.ToString());
        }

        private static Resposta ViaCep(string cep)
        {
            if (!Regex.IsMatch(cep, "^[0-9]{8}$"))
                return new Resposta(400, "<h3>Http 400</h3><p>Verifique a URL</p>", "text/html");

            var endereco = Enderecos.PorCep(cep);
            if (endereco == null)
                return new Resposta(200, new JObject { ["erro"] = true }.ToString());

            // The answer carries only these six fields, with complemento always empty, while the
            // public ViaCep also returns others such as ibge, ddd and siafi, so a client that
            // reads those gets nothing for them here.
            return new Resposta(200, new JObject
            {
                ["cep"] = endereco.Cep.Substring(0, 5) + "-" + endereco.Cep.Substring(5),
                ["logradouro"] = endereco.Logradouro,
                ["complemento"] = "",
                ["bairro"] = endereco.Bairro,
                ["localidade"] = endereco.Cidade,
                ["uf"] = endereco.UF
            }.ToString());
        }
    }
}
