using CALVONO.Common.CepEndereco;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.Common
{
    public class CepEnderecoServiceTests
    {
        /// <summary>
        /// Stand-in for the three CEP web services on the host of the CepEnderecoHost setting
        /// (127.0.0.1): answers each path with the given status and body and records the paths asked.
        /// </summary>
        private static List<string> Atender(int pedidos, Func<string, string, (int, string)> resposta, Action consulta)
        {
            var caminhos = new List<string>();
            using (var servidor = new HttpListener())
            {
                servidor.Prefixes.Add(ConfigurationManager.AppSettings["CepEnderecoHost"].TrimEnd('/') + "/");
                servidor.Start();
                var atendimento = Task.Run(() =>
                {
                    for (int i = 0; i < pedidos; i++)
                    {
                        var ctx = servidor.GetContext();
                        string corpoPedido = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        caminhos.Add(ctx.Request.Url.PathAndQuery);
                        var (status, corpo) = resposta(ctx.Request.Url.PathAndQuery, corpoPedido);
                        var bytes = Encoding.UTF8.GetBytes(corpo);
                        ctx.Response.StatusCode = status;
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                });
                consulta();
                Assert.True(atendimento.Wait(10000));
            }
            return caminhos;
        }

        [Fact]
        public void FallsBackFromCorreiosAndRepublicaVirtualToViaCep()
        {
            var resultado = default(Consumer.CommonObjects.Responses.SingleResponse<EnderecoWsModel>);
            var caminhos = Atender(3, (caminho, corpo) =>
                caminho.StartsWith("/SigepMasterJPA") ? (500, "<soap:Fault>CEP NAO ENCONTRADO</soap:Fault>")
                : caminho.StartsWith("/web_cep.php") ? (200, "{\"resultado\":\"0\",\"resultado_txt\":\"erro\"}")
                : (200, "{\"cep\":\"01001-000\",\"logradouro\":\"Praça da Sé\",\"bairro\":\"Sé\",\"localidade\":\"São Paulo\",\"uf\":\"SP\"}"),
                () => resultado = new CepEnderecoService().RetornaEnderecoPorCep("01001-000"));

            Assert.Equal(new[] { "/SigepMasterJPA/AtendeClienteService/AtendeCliente", "/web_cep.php?formato=json&cep=01001000", "/ws/01001000/json/" }, caminhos);
            Assert.True(resultado.Success);
            Assert.Equal("01001000", resultado.Model.Cep);
            Assert.Equal("Praça da Sé", resultado.Model.Logradouro);
            Assert.Equal("São Paulo", resultado.Model.Cidade);

            Assert.Equal("CEP inválido.", new CepEnderecoService().RetornaEnderecoPorCep("0100", true).ErrorMessage);
        }

        [Fact]
        public void CorreiosSoapReplyIsRead()
        {
            var resultado = default(Consumer.CommonObjects.Responses.SingleResponse<EnderecoWsModel>);
            string envelope = null;
            Atender(1, (caminho, corpo) =>
            {
                envelope = corpo;
                return (200, "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><ns2:consultaCEPResponse xmlns:ns2=\"http://cliente.bean.master.sigep.bsb.correios.com.br/\">" +
                    "<return><bairro>Centro</bairro><cep>88010000</cep><cidade>Florianópolis</cidade><end>Rua Felipe Schmidt</end><uf>SC</uf></return></ns2:consultaCEPResponse></soap:Body></soap:Envelope>");
            }, () => resultado = new CepEnderecoService().RetornaEnderecoPorCep("88010-000", EnderecoWsProvider.Correios));

            Assert.Contains("<cep>88010000</cep>", envelope);
            Assert.True(resultado.Success);
            Assert.Equal("Rua Felipe Schmidt", resultado.Model.Logradouro);
            Assert.Equal("SC", resultado.Model.UF);
        }
    }
}
