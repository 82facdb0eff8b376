/*
 * Checks that a parameter saved through the configuration service is read back both by
 * ConfiguracaoFlyweight, when reloaded, and by the legacy ConfiguracaoService on a fresh
 * ConsumerContext. It also checks that the fiscal flag the flyweight reports matches the
 * CONFIGNFCE row in the shared test database.
 */
using System;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using Consumer.Services;
using Consumer.Services.V20;
using Consumer.Tests.Data;
using Xunit;

namespace Consumer.Tests.Servicos
{
    /// <summary>
    /// Classes in the ConsumerDb collection share one database fixture, and xUnit does not run them
    /// in parallel.
    /// </summary>
    [Collection("ConsumerDb")]
    public class ConfiguracaoTests
    {
        private readonly ConsumerDbFixture fixture;

        public ConfiguracaoTests(ConsumerDbFixture fixture) => this.fixture = fixture;

        // Como o web app: o Flyweight lê Pedido e Fiscal; um parâmetro salvo pelo serviço volta no
        // Flyweight recarregado e no ConfiguracaoService legado do BaseController.
        [Fact]
        public void ParametroSalvoVoltaNoFlyweightENoServicoLegado()
        {
            var factory = new ServiceFactory(null, fixture.ConnectionString);
            var banco = new TpBanco(fixture.ConnectionString);
            banco.Configurar(factory);
            var service = factory.CriarConfiguracaoService();

            var fiscal = ConfiguracaoFlyweight.GetFiscalConfig(true);
            // NFCeAtivo is expected to be true exactly when UTILIZANFCE is 1.
            Assert.Equal(Convert.ToInt32(banco.Ler("select first 1 UTILIZANFCE from CONFIGNFCE")) == 1, fiscal.NFCeAtivo);

            // Saving true and then false shows that each read follows the latest save and not an
            // earlier value; the parameter is left false.
            foreach (var valor in new[] { true, false })
            {
                var salvo = service.Salvar(ParametrosEnum.CardapioDigitalSolicitarSenha, valor);
                Assert.True(salvo.Success, salvo.Message);

                Assert.Equal(valor, ConfiguracaoFlyweight.GetPedidoConfig(true).SolicitarSenhaCardapioDigital);
                // A new ConsumerContext is opened for each pass and disposed after the read.
                using (var db = new ConsumerContext(fixture.ConnectionString))
                    Assert.Equal(valor, new Consumer.Services.Config.ConfiguracaoService(null, db).RetornarConfiguracao<bool>(ParametrosEnum.CardapioDigitalSolicitarSenha).Model);
            }
        }
    }
}
