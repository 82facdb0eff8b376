/*
 * Each test seeds rows directly through ConsumerContext on the shared fixture database, then calls
 * a service built by ServiceFactory or ServiceCreator on the same connection and checks its model
 * or message. The table tests run TpBanco.Configurar first, so the configuration rows and
 * flyweight exist before ListarMesas. Rows from earlier tests stay in the database, so assertions
 * filter by the new order's CODIGO or use table numbers no other test uses.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Enumeradores;
using Consumer.Resources.Services;
using Consumer.Services;
using Consumer.Tests.Servicos;
using Xunit;

namespace Consumer.Tests.Data
{
    [Collection("ConsumerDb")]
    public class ConsumerContextTests
    {
        private readonly string conexao;

        public ConsumerContextTests(ConsumerDbFixture fixture)
        {
            conexao = fixture.ConnectionString;
        }

        /// <summary>
        /// Builds an unsaved order with an empty item list. CODIGO is filled in only by
        /// SaveChanges, and the tests read it back afterwards.
        /// </summary>
        private static PEDIDOS NovoPedido(string nome, int numero) => new PEDIDOS
        {
            NOME = nome, NUMERO = numero, DATAABERTURA = DateTime.Now, TAG = "T", CONTASOLICITADA = "N",
            IMPRESSAOSOLICITADA = "N", CODIGOPEDIDOORIGEM = 1, ITENSPEDIDO = new List<ITENSPEDIDO>()
        };

        // A lista de mesas da Comanda (VendaHubService.ListarMesas): a mesa junta (PEDIDOMESAS) a um pedido aberto fica ocupada por ele.
        [Fact]
        public void MesaJuntaAoPedidoFicaOcupadaNaListaDeMesas()
        {
            var factory = new ServiceFactory(null, conexao);
            new TpBanco(conexao).Configurar(factory);
            var pedido = NovoPedido("Mesa 21", 21);
            using (var db = new ConsumerContext(conexao))
            {
                db.PEDIDOS.Add(pedido);
                // The joined table points at the order entity rather than a key, so one
                // SaveChanges inserts the order first and then the PEDIDOMESAS row with its key.
                db.PEDIDOMESAS.Add(new PEDIDOMESAS { PEDIDOS = pedido, NUMERO = 22 });
                db.SaveChanges();
            }

            var mesas = factory.CriarVendaHubService().ListarMesas(null).Model;

            // Two open entries share the order's code: its own table 21 and the joined table 22.
            Assert.Equal(2, mesas.MesasAbertas.Count(m => m.CodigoPedido == pedido.CODIGO));
            Assert.DoesNotContain(mesas.MesasDisponiveis, m => m.Numero == 22);
        }

        // ListarMesas filtrada pelo número da mesa junta acha o pedido, com o número do pedido (o que Details abre).
        [Fact]
        public void MesaJuntaFiltradaPeloNumeroAchaOPedido()
        {
            var factory = new ServiceFactory(null, conexao);
            new TpBanco(conexao).Configurar(factory);
            var pedido = NovoPedido("Mesa 131", 131);
            using (var db = new ConsumerContext(conexao))
            {
                db.PEDIDOS.Add(pedido);
                db.PEDIDOMESAS.Add(new PEDIDOMESAS { PEDIDOS = pedido, NUMERO = 132 });
                db.SaveChanges();
            }

            // The filter is the joined number 132, yet the single open entry carries the order's
            // own number, 131, and no free table matches.
            var mesas = factory.CriarVendaHubService().ListarMesas(132).Model;

            var aberta = Assert.Single(mesas.MesasAbertas);
            Assert.Equal(pedido.CODIGO, aberta.CodigoPedido);
            Assert.Equal(131, aberta.Numero);
            Assert.Empty(mesas.MesasDisponiveis);
        }

        // PedidoService.GerarSenha (a senha de um pedido novo, pela GERASENHAUNICA do banco) pula a senha de um pedido aberto.
        [Fact]
        public void GeraSenhaUnicaPulaSenhaDePedidoAberto()
        {
            using (var db = new ConsumerContext(conexao))
            {
                // Clears the counter rows so that the Single() below sees exactly one, even if
                // Configurar or another test inserted one earlier.
                db.PEDIDOSENHA.RemoveRange(db.PEDIDOSENHA);
                db.PEDIDOSENHA.Add(new PEDIDOSENHA { NUMEROINICIAL = 1, NUMEROATUAL = 41, UTILIZAR = "S", MODULOS = "M" });
                var aberto = NovoPedido("Senha", 3);
                aberto.SENHA = 42;
                db.PEDIDOS.Add(aberto);
                db.SaveChanges();

                // With NUMEROATUAL at 41 the next code would be 42, but the open order already
                // holds 42, so 43 is returned and also stored as the new counter.
                Assert.Equal(43, new ServiceFactory(null, conexao).CriarPedidoService(null).GerarSenha().Model);
                Assert.Equal(43, db.PEDIDOSENHA.AsNoTracking().Single().NUMEROATUAL);
            }
        }

        // PedidoService.ExcluirPagamento só passa da permissão (aqui, até não achar o pagamento 0) para o
        // administrador ativo ou o usuário com o acesso PDV_Pedidos_ExcluirPagamentos.
        [Fact]
        public void ExclusaoDePagamentoPedeAdministradorAtivoOuAcessoDoUsuario()
        {
            using (var db = new ConsumerContext(conexao))
            {
                // The three users differ only in TIPO and ATIVO, so permission alone decides each
                // result.
                USUARIOS Usuario(string tipo, string ativo) => db.USUARIOS.Add(new USUARIOS { CODIGOCONTATO = 1, TIPO = tipo, LOGIN = tipo, SENHA = "x", ATIVO = ativo });
                var admin = Usuario("Administrador", "S");
                var inativo = Usuario("Administrador", "N");
                var garcom = Usuario("Garcom", "S");
                db.SaveChanges();
                // FechamentoDePedido is an unrelated access, so the waiter is still refused below.
                db.ACESSO.Add(new ACESSO { USUARIO = garcom.CODIGO, PERMISSAO = (int)Permissoes.FechamentoDePedido });
                db.SaveChanges();

                // Payment 0 does not exist, so PagamentoNaoLocalizado means the permission check
                // passed, while the no-permission message means it stopped there.
                string Excluir(USUARIOS u) => new ServiceCreator(null, db).CriarPedidoService().ExcluirPagamento(0, u.CODIGO).Mensagem;

                Assert.Equal(PedidoServiceRes.PagamentoNaoLocalizado, Excluir(admin));
                Assert.Equal(PedidoServiceRes.UsuarioSemPermissaoParaEstornoExclusoPagamentos, Excluir(inativo));
                Assert.Equal(PedidoServiceRes.UsuarioSemPermissaoParaEstornoExclusoPagamentos, Excluir(garcom));
                db.ACESSO.Add(new ACESSO { USUARIO = garcom.CODIGO, PERMISSAO = (int)Permissoes.PDV_Pedidos_ExcluirPagamentos });
                db.SaveChanges();
                Assert.Equal(PedidoServiceRes.PagamentoNaoLocalizado, Excluir(garcom));
            }
        }
    }
}
