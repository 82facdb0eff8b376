/*
 * Runs one online-menu order end to end through the order-online services against the shared test
 * database. A new order is queued in ServicosLocais.MeldaNia, picked up by polling, loaded back
 * from the local tables and accepted with AtenderPedido. The checks then compare the status and
 * local order number held on the menu side with what MELDANIAPEDIDO and ITENSPEDIDO contain. The
 * menu version parameter is saved and the configuration cache refreshed before any online service
 * is used.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Common;
using Consumer.Tests.Data;
using Consumer.Tests.Suporte;
using Xunit;

namespace Consumer.Tests.Servicos
{
    /// <summary>
    /// O pedido do cardápio online (MeldaNia) pelos serviços do pedido online como o programa os junta, contra o
    /// stand-in do cardápio online e da autenticação (stubs/ServicosExternos) e o banco Firebird de teste.
    /// </summary>
    [Collection("ConsumerDb")]
    public class MeldaNiaPedidoOnlineTests
    {
        /// <summary>
        /// Connection string of the fixture's database, which every test in the ConsumerDb
        /// collection shares.
        /// </summary>
        private readonly string conexao;

        public MeldaNiaPedidoOnlineTests(ConsumerDbFixture fixture)
        {
            conexao = fixture.ConnectionString;
        }

        [Fact]
        public async Task PedidoDoCardapioOnlineEhRecebidoImportadoEAceito()
        {
            var criador = Marketplaces.Preparar(conexao);
            var banco = new TpBanco(conexao);
            // A versão do cardápio publicado (a API atual), como o programa a guarda ao ler o cardápio.
            Assert.True(criador.CriarConfiguracaoService().Salvar(ParametrosEnum.MeldaniaVersao, "2").Success);
            // Refresh runs right after Salvar, so services created from here on read the version
            // just saved.
            Consumer.Services.V20.ConfiguracaoFlyweight.Refresh();
            var detalhe = banco.ProdutoComDetalhe(banco.Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Online', 'P', 1) returning CODIGO"), "TP-Prato Online", 25);
            // A random consumer code and a random e-mail suffix keep this customer apart from
            // those of earlier runs on the same database. The single item points at the product
            // detail just created, with 25.00 of items plus 5.00 of delivery.
            var guid = ServicosLocais.MeldaNia.NovoPedido("{\"CodigoConsumidor\":" + new Random().Next(1000, 1000000) + ",\"CodigoTipoEntrega\":1,\"ValorItens\":25.0,\"ValorEntrega\":5.0,\"Observacao\":\"\"," +
                "\"MdClienteDto\":{\"Nome\":\"Ana Online\",\"Email\":\"ana-" + Guid.NewGuid().ToString("N").Substring(0, 6) + "@exemplo.com\",\"Telefone01\":\"11988887777\"}," +
                "\"MdEnderecoEntregaDto\":{\"EndLogradouro\":\"Rua C\",\"EndNumero\":\"30\",\"EndBairro\":\"Centro\",\"EndCidade\":\"Sao Paulo\",\"EndEstado\":\"SP\",\"EndCep\":\"01003000\"}," +
                "\"MdItensDto\":[{\"Codigo\":1,\"CodigoProdutoDetalhe\":" + detalhe + ",\"CodigoTipoProduto\":1,\"NomeProduto\":\"Prato\",\"Quantidade\":1,\"ValorUnitario\":25.0,\"ValorCustoUnitario\":10}],\"MdPagamentosDto\":[]}");
            var online = criador.CriarPedidoOnlineService();

            var recebidos = await online.MeldaNia.MeldaNiaPollingAsync();

            Assert.True(recebidos.Success, recebidos.ErrorMessage);
            // Single fails if polling returned this GUID zero times or more than once.
            var recebido = recebidos.Model.Single(p => p.GUIDPEDIDOMELDANIA == guid.ToString());
            // A second poll must not return the same order again, so an order is delivered by
            // polling only once.
            Assert.DoesNotContain((await online.MeldaNia.MeldaNiaPollingAsync()).Model, p => p.GUIDPEDIDOMELDANIA == guid.ToString());

            var selecionado = online.SrvCreator.CriarPedidoOnlineDataService().SelecionarPedidoMeldaNia(recebido.CODIGOPEDIDOMELDANIA);
            Assert.True(selecionado.Success, selecionado.ErrorMessage + selecionado.Exception);
            var atendido = await online.AtenderPedido(selecionado.Model, null, 1, false);

            Assert.True(atendido.Success, string.Join("; ", atendido.ErrorMessages) + atendido.ErrorMessage);
            var pedidoLocal = atendido.Model.CodigoPedidoIntegrado;
            // The menu side must report status 4 for the order and hold the same local order
            // number that AtenderPedido returned.
            Assert.Equal(4, ServicosLocais.MeldaNia.Status(guid));
            Assert.Equal(pedidoLocal, ServicosLocais.MeldaNia.CodigoPedidoLocal(guid));
            // The local link row for the GUID must point at that same order, and the item table
            // must hold exactly one unit of the ordered detail.
            Assert.Equal(pedidoLocal, banco.Inserir("select CODIGOPEDIDOCONSUMER from MELDANIAPEDIDO where GUIDPEDIDOMELDANIA = @p0", guid.ToString()));
            Assert.Equal(1m, Convert.ToDecimal(banco.Ler("select sum(QUANTIDADE) from ITENSPEDIDO where CODIGOPEDIDO = @p0 and CODIGOPRODUTODETALHE = @p1", pedidoLocal, detalhe)));
        }
    }
}
