using CALVONO.Common.Ifood;
using CALVONO.Common.Mapas;
using Consumer.Tests.Suporte;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.Common
{
    public class MapasApiTests
    {
        // Geocoding by the maps stand-in of Suporte/ServicosLocais (at the MapasApiUrlBase setting), from its data file:
        // Rua Felipe Schmidt, Florianópolis - SC, 88010000 at -27.59691, -48.55027.
        [Fact]
        public async Task GeocodingTriesAddressVariantsUntilAnExactMatch()
        {
            ServicosLocais.Iniciar();
            var mapas = new MapasApi("chave");

            // A CEP that is not the street's makes the first variant a partial match; the one without the CEP is exact.
            var exato = await mapas.ObterLatitudeLongitudeAsync("Rua Felipe Schmidt", "10", "Centro", "Florianópolis", "SC", "88010999");
            Assert.True(exato.Success, exato.ErrorMessage);
            Assert.False(exato.Model.partial_match);
            Assert.Equal(-27.59691, exato.Model.geometry.location.lat);
            Assert.Equal(-48.55027, exato.Model.geometry.location.lng);

            // With no exact match in any variant the last partial one is kept; with none at all the status is the error.
            var parcial = await mapas.ObterLatitudeLongitudeAsync("Rua Sem Nome", "1", "Centro", "Florianópolis", "SC", "");
            Assert.True(parcial.Success);
            Assert.True(parcial.Model.partial_match);
            var nenhum = await mapas.ObterLatitudeLongitudeAsync("Rua Sem Nome", "1", "", "Cidade Nenhuma", "XX", "");
            Assert.False(nenhum.Success);
            Assert.Equal("ZERO_RESULTS", nenhum.ErrorMessage);
        }

        [Fact]
        public async Task GeocodingByPlaceIdFindsThePlaceOfAnEarlierLookup()
        {
            ServicosLocais.Iniciar();
            var mapas = new MapasApi("chave");
            var endereco = await mapas.ObterLatitudeLongitudeAsync("Rua Felipe Schmidt", "10", "Centro", "Florianópolis", "SC", "88010000");
            Assert.True(endereco.Success, endereco.ErrorMessage);

            var lugar = await mapas.ObterLatitudeLongitudeAsync(endereco.Model.place_id);

            Assert.True(lugar.Success, lugar.ErrorMessage);
            Assert.Equal(-27.59691, lugar.Model.geometry.location.lat);
            Assert.Equal(-48.55027, lugar.Model.geometry.location.lng);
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
