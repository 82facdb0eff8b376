/*
 * Exercises the order queries and commands of the two unit-of-work classes against a live Firebird
 * database, which is shared through the ConsumerDb collection fixture. Tests seed rows with Gravar
 * and Item through a ConsumerContext. They then read the rows back through ConsumerUnitOfWork,
 * built on a context, or ConsumerUnitOfWorkCmd<FbConnection>, built on the connection string. The
 * database keeps rows between runs, so each test isolates its data by a unique name, a random key,
 * or by checking only the codes it created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Infra;
using Consumer.Services.Infra.Commands;
using Consumer.Services.Infra.Filters.PedidoItens;
using Consumer.Abstractions.Data.Filters;
using Consumer.Common.Filters.Values;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Consumer.Tests.ServicesInfra
{
    [Collection("ConsumerDb")]
    public class ConsumerUnitOfWorkTests
    {
        private readonly string conexao;

        /// <summary>
        /// xUnit injects the collection's single fixture instance, so every test here uses the same
        /// connection string.
        /// </summary>
        public ConsumerUnitOfWorkTests(Consumer.Tests.Data.ConsumerDbFixture fixture)
        {
            conexao = fixture.ConnectionString;
        }

        /// <summary>
        /// Saves an order, with any given items as its children, in its own context and returns the
        /// entity. Callers read CODIGO from it afterwards, so they depend on SaveChanges filling
        /// the generated key. Leaving out fechamento and exclusao keeps the order open and not
        /// deleted.
        /// </summary>
        private PEDIDOS Gravar(string nome, int numero, DateTime? fechamento = null, DateTime? exclusao = null, params ITENSPEDIDO[] itens)
        {
            var pedido = new PEDIDOS
            {
                NOME = nome, NUMERO = numero, DATAABERTURA = DateTime.Now, DATAFECHAMENTO = fechamento, DATADELETE = exclusao,
                TAG = "T", CONTASOLICITADA = "N", IMPRESSAOSOLICITADA = "N", CODIGOPEDIDOORIGEM = 1,
                ITENSPEDIDO = new List<ITENSPEDIDO>(itens)
            };
            using (var db = new ConsumerContext(conexao))
            {
                db.PEDIDOS.Add(pedido);
                db.SaveChanges();
            }
            return pedido;
        }

        /// <summary>
        /// Builds an unsaved item; a null valor or an exclusao date lets tests cover missing values
        /// and deleted items.
        /// </summary>
        private static ITENSPEDIDO Item(decimal? valor, DateTime? exclusao = null) => new ITENSPEDIDO
        {
            DETALHES = "Item", IMPRESSO = "N", JUNCAOMESA = "N", CODIGOPEDIDOORIGEM = 1, VALORTOTAL = valor, DATADELETE = exclusao
        };

        [Fact]
        public void PedidoListaSoMesasOuComandasAbertas()
        {
            // The random eight-character suffix keeps rows from other runs out of the comparison
            // made by the Where below.
            var nome = "Uow" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var aberto = Gravar(nome, 7001);
            Gravar(nome, 7002, fechamento: DateTime.Now);
            Gravar(nome, 7003, exclusao: DateTime.Now);
            // Number 0 is the fourth case: it is open and not deleted, yet the assertion expects
            // it to be left out, like the closed and deleted orders.
            Gravar(nome, 0);

            var unit = new ConsumerUnitOfWork(new ConsumerContext(conexao));
            var lista = unit.Pedido.ListarMesasOuComandasAbertos().Where(p => p.NOME == nome).ToList();
            unit.Dispose();
            Assert.Equal(new[] { aberto.CODIGO }, lista.Select(p => p.CODIGO));
        }

        [Fact]
        public void SomaDosItensPrincipaisIgnoraFilhosEExcluidos()
        {
            var principal = Item(10m);
            // Expected sum is 10 + 2.5 = 12.5, because the 5 item carries a delete date and is
            // excluded.
            var pedido = Gravar("UowCmd", 7010, itens: new[] { principal, Item(2.5m), Item(5m, DateTime.Now) });
            using (var db = new ConsumerContext(conexao))
            {
                // The child is added in a second context after the first save, since it needs the
                // principal item's generated CODIGO as CODIGOPAI. Its 3 must not count.
                var filho = Item(3m);
                filho.CODIGOPEDIDO = pedido.CODIGO;
                filho.CODIGOPAI = principal.CODIGO;
                db.ITENSPEDIDO.Add(filho);
                db.SaveChanges();
            }
            var vazio = Gravar("UowCmd", 7011);

            var cmdUnit = new ConsumerUnitOfWorkCmd<FbConnection>(conexao);
            Assert.Equal(12.5m, cmdUnit.PedidoItemCmd.SomarItensPrincipais(pedido.CODIGO));
            // An order with no items yields null, not zero.
            Assert.Null(cmdUnit.PedidoItemCmd.SomarItensPrincipais(vazio.CODIGO));
            cmdUnit.Dispose();
        }

        [Fact]
        public void FiltroPorCodigoDoPedidoTrazOsItensDoPedido()
        {
            var pedido = Gravar("UowFiltro", 7012, itens: new[] { Item(1m), Item(2m) });
            // The expression from PedidoItemExpressao goes straight into Where on the context's
            // set, so it must translate to a database query. The two items of this order give a
            // count of 2.
            var filtro = new PedidoItemExpressao().CriarCodigoPedido(new Int32FilterItem(PedidoItemColunas.CodigoPedido, FilterOperators.Equal, pedido.CODIGO));
            using (var db = new ConsumerContext(conexao))
                Assert.Equal(2, db.ITENSPEDIDO.Where(filtro).Count());
        }

        [Fact]
        public void ClienteEntraUmaSoVezNaCampanha()
        {
            // A random campaign keeps rows left by earlier runs from making the first insert a
            // duplicate.
            var campanha = new Random().Next(100000, 900000);
            var cmdUnit = new ConsumerUnitOfWorkCmd<FbConnection>(conexao);
            // SalvarCliente returns 1 when it adds the pair and 0 when the same campaign and
            // client already exist. It returns 1 again for a new client in that campaign.
            Assert.Equal(1, cmdUnit.CrmCampanhaClienteCmd.SalvarCliente(campanha, 5));
            Assert.Equal(0, cmdUnit.CrmCampanhaClienteCmd.SalvarCliente(campanha, 5));
            Assert.Equal(1, cmdUnit.CrmCampanhaClienteCmd.SalvarCliente(campanha, 6));
            cmdUnit.Dispose();
        }

        [Fact]
        public void HistoricoPorAberturaSemExcluidosTrazOsPedidosVivos()
        {
            // The window opens one minute before the writes and closes one minute after, so both
            // new orders fall inside. Contains is used because other orders may fall inside too.
            var inicio = DateTime.Now.AddMinutes(-1);
            var vivo = Gravar("UowHist", 7020);
            var excluido = Gravar("UowHist", 7021, exclusao: DateTime.Now);
            var gerador = new PedidoHistoricoGenerator();
            var param = new PesquisaPedidoHistoricoParam { Abertura = new Intervalo<DateTime> { Inicio = inicio, Termino = DateTime.Now.AddMinutes(1) } };

            var cmdUnit = new ConsumerUnitOfWorkCmd<FbConnection>(conexao);
            var codigos = cmdUnit.DbCmd.GetData(gerador.CreateCommand(param), gerador.Map).Select(h => h.Codigo).ToList();
            cmdUnit.Dispose();
            Assert.Contains(vivo.CODIGO, codigos);
            Assert.DoesNotContain(excluido.CODIGO, codigos);
        }

        [Fact]
        public void MediaDeDiasEntrePedidosContaSoOsIntervalos()
        {
            var cliente = new Random().Next(100000, 900000);
            var inicio = DateTime.Today.AddDays(-40);
            using (var db = new ConsumerContext(conexao))
            {
                // Days 1, 11 and 31 after inicio give gaps of 10 and 20 days, which average to 15.
                // There are 3 orders, one SaveChanges each.
                foreach (var dia in new[] { 1, 11, 31 })
                {
                    db.PEDIDOS.Add(new PEDIDOS
                    {
                        NOME = "UowConsolidado", NUMERO = 7030, DATAABERTURA = inicio.AddDays(dia), CODIGOCONTATOCLIENTE = cliente, VALORTOTAL = 10m,
                        TAG = "T", CONTASOLICITADA = "N", IMPRESSAOSOLICITADA = "N", CODIGOPEDIDOORIGEM = 1
                    });
                    db.SaveChanges();
                }
            }

            var cmdUnit = new ConsumerUnitOfWorkCmd<FbConnection>(conexao);
            // The random client code isolates these rows, so Single expects exactly one
            // consolidated row for that client.
            var consolidado = cmdUnit.ConsolidadoCmd.SelecionarConsolidadoPedido(cliente, inicio).Single();
            cmdUnit.Dispose();
            Assert.Equal(3, consolidado.QuantidadePedido);
            Assert.Equal(15, consolidado.MediaDiasEntrePedido);
        }
    }
}
