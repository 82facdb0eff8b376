using CALVONO.Common.Ifood;
using CALVONO.Common.Mapas;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.Common
{
    public class MapasApiTests
    {
        [Fact]
        public async Task GeocodingTriesAddressVariantsUntilAnExactMatch()
        {
            var enderecos = new List<string>();
            using (var servidor = new HttpListener())
            {
                // Stand-in for the maps API at the MapasApiUrlBase setting (127.0.0.1).
                servidor.Prefixes.Add(MapasApi.UrlBase);
                servidor.Start();
                var atendimento = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = servidor.GetContext();
                        enderecos.Add(ctx.Request.QueryString["address"]);
                        string json = "{\"status\":\"OK\",\"results\":[{\"partial_match\":" + (i == 0 ? "true" : "false") +
                            ",\"place_id\":\"p" + i + "\",\"geometry\":{\"location\":{\"lat\":-27.59,\"lng\":-48.54}}}]}";
                        var bytes = Encoding.UTF8.GetBytes(json);
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                });

                var retorno = await new MapasApi("chave").ObterLatitudeLongitudeAsync("Rua A", "10", "Centro", "Florianópolis", "SC", "88010000");

                Assert.True(atendimento.Wait(10000));
                Assert.Equal(new[] { "Rua A, 10 - Florianópolis - SC, 88010000", "Rua A, 10 - Florianópolis - SC" }, enderecos);
                Assert.True(retorno.Success);
                Assert.Equal("p1", retorno.Model.place_id);
                Assert.Equal(-48.54, retorno.Model.geometry.location.lng);
            }
        }

        [Fact]
        public void IfoodPaymentCodeMapsToLocalPaymentType()
        {
            var conhecido = PaymentHelper.GetPara(new Payment { code = "VIREST" });
            Assert.Equal("Cartão de Débito", conhecido.FormaPagamento);
            Assert.Equal("Visa", conhecido.Bandeira);
            Assert.False(conhecido.PartialMatch);

            var desconhecido = PaymentHelper.GetPara(new Payment { code = "NOVO", name = "Vale Online", prepaid = true });
            Assert.Equal("iFood Online", desconhecido.FormaPagamento);
            Assert.Equal("Vale", desconhecido.Bandeira);
            Assert.True(desconhecido.PartialMatch);
        }
    }
}
