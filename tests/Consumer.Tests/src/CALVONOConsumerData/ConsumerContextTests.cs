using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.CustomQueries.Geral;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Enumeradores;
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

        private static PEDIDOS NovoPedido(string nome, int numero) => new PEDIDOS
        {
            NOME = nome, NUMERO = numero, DATAABERTURA = DateTime.Now, TAG = "T", CONTASOLICITADA = "N",
            IMPRESSAOSOLICITADA = "N", CODIGOPEDIDOORIGEM = 1, ITENSPEDIDO = new List<ITENSPEDIDO>()
        };

        private static ITENSPEDIDO NovoItem(string detalhes) => new ITENSPEDIDO
        {
            DETALHES = detalhes, IMPRESSO = "N", JUNCAOMESA = "N", CODIGOPEDIDOORIGEM = 1
        };

        [Fact]
        public void PedidoComItensGravaChaveGeradaECarregaComInclude()
        {
            var pedido = NovoPedido("Mesa 1", 1);
            pedido.ITENSPEDIDO.Add(NovoItem("Pizza"));
            pedido.ITENSPEDIDO.Add(NovoItem("Suco"));
            using (var db = new ConsumerContext(conexao))
            {
                db.PEDIDOS.Add(pedido);
                db.SaveChanges();
            }

            Assert.True(pedido.CODIGO > 0);
            Assert.All(pedido.ITENSPEDIDO, i => Assert.Equal(pedido.CODIGO, i.CODIGOPEDIDO));
            using (var db = new ConsumerContext(conexao))
            {
                var lido = db.PEDIDOS.Include(p => p.ITENSPEDIDO).Single(p => p.CODIGO == pedido.CODIGO);
                Assert.Equal(new[] { "Pizza", "Suco" }, lido.ITENSPEDIDO.Select(i => i.DETALHES).OrderBy(d => d));
            }
        }

        [Fact]
        public void OpcaoWizardDoItemEMesaJuntaGravamPelasChavesDoPedido()
        {
            var pedido = NovoPedido("Mesa 21", 21);
            var item = NovoItem("Wizard");
            item.ITEMPEDIDOWIZARDOPCAO = new ITEMPEDIDOWIZARDOPCAO { CODIGOWIZARDOPCAO = 7 };
            pedido.ITENSPEDIDO.Add(item);
            using (var db = new ConsumerContext(conexao))
            {
                db.PEDIDOS.Add(pedido);
                db.PEDIDOMESAS.Add(new PEDIDOMESAS { PEDIDOS = pedido, NUMERO = 22 });
                db.SaveChanges();
            }
            using (var db = new ConsumerContext(conexao))
            {
                Assert.Equal(7, db.ITENSPEDIDO.Include(i => i.ITEMPEDIDOWIZARDOPCAO).Single(i => i.CODIGO == item.CODIGO).ITEMPEDIDOWIZARDOPCAO.CODIGOWIZARDOPCAO);
                Assert.Equal(item.CODIGO, db.ITEMPEDIDOWIZARDOPCAO.Single(o => o.CODIGOITEMPEDIDO == item.CODIGO).CODIGOITEMPEDIDO);
                Assert.Equal(pedido.CODIGO, db.PEDIDOS.Single(p => p.PEDIDOMESAS.Any(pm => pm.NUMERO == 22)).CODIGO);
            }
        }

        [Fact]
        public void ConsultaFiltradaOrdenadaEPaginada()
        {
            var prefixo = "Pag" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = new ConsumerContext(conexao))
            {
                for (int n = 1; n <= 5; n++)
                    db.PEDIDOS.Add(NovoPedido(prefixo + n, n));
                db.PEDIDOS.Add(NovoPedido("Outro", 9));
                db.SaveChanges();

                var pagina = db.PEDIDOS.AsNoTracking().Where(p => p.NOME.StartsWith(prefixo))
                    .OrderByDescending(p => p.NUMERO).Skip(1).Take(2).Select(p => p.NUMERO).ToList();

                Assert.Equal(new int?[] { 4, 3 }, pagina);
            }
        }

        [Fact]
        public void SqlQueryRetornaDataHoraDoServidor()
        {
            using (var db = new ConsumerContext(conexao))
                Assert.InRange(new Queries(db).ObterDataHoraServidor(), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }

        [Fact]
        public void UndoingChangesDbContextLevelDescartaAlteracoes()
        {
            var pedido = NovoPedido("Original", 2);
            using (var db = new ConsumerContext(conexao))
            {
                db.PEDIDOS.Add(pedido);
                db.SaveChanges();
            }
            using (var db = new ConsumerContext(conexao))
            {
                var lido = db.PEDIDOS.Single(p => p.CODIGO == pedido.CODIGO);
                lido.NOME = "Alterado";
                db.ITENSPEDIDO.Add(NovoItem("Novo"));
                db.Entry(lido).State = EntityState.Modified;

                ConsumerContext.UndoingChangesDbContextLevel(db);
                db.SaveChanges();
            }
            using (var db = new ConsumerContext(conexao))
            {
                Assert.Equal("Original", db.PEDIDOS.Single(p => p.CODIGO == pedido.CODIGO).NOME);
                Assert.False(db.ITENSPEDIDO.Any(i => i.DETALHES == "Novo"));
            }
        }

        [Fact]
        public void GeraSenhaUnicaPulaSenhaDePedidoAberto()
        {
            using (var db = new ConsumerContext(conexao))
            {
                db.PEDIDOSENHA.RemoveRange(db.PEDIDOSENHA);
                db.PEDIDOSENHA.Add(new PEDIDOSENHA { NUMEROINICIAL = 1, NUMEROATUAL = 41, UTILIZAR = "S", MODULOS = "M" });
                var aberto = NovoPedido("Senha", 3);
                aberto.SENHA = 42;
                db.PEDIDOS.Add(aberto);
                db.SaveChanges();

                Assert.Equal(43, db.Database.SqlQuery<int>("SELECT NOVASENHA FROM GERASENHAUNICA").Single());
                Assert.Equal(43, db.PEDIDOSENHA.AsNoTracking().Single().NUMEROATUAL);
            }
        }

        [Fact]
        public void VerificaPermissaoAdministradorAtivoOuAcessoDoUsuario()
        {
            using (var db = new ConsumerContext(conexao))
            {
                USUARIOS Usuario(string tipo, string ativo) => db.USUARIOS.Add(new USUARIOS { CODIGOCONTATO = 1, TIPO = tipo, LOGIN = tipo, SENHA = "x", ATIVO = ativo });
                var admin = Usuario("Administrador", "S");
                var inativo = Usuario("Administrador", "N");
                var garcom = Usuario("Garcom", "S");
                db.SaveChanges();
                db.ACESSO.Add(new ACESSO { USUARIO = garcom.CODIGO, PERMISSAO = (int)Permissoes.FechamentoDePedido });
                db.SaveChanges();

                Assert.True(db.ACESSO.VerificaPermissao(admin.CODIGO, Permissoes.Cancelamento, db));
                Assert.False(db.ACESSO.VerificaPermissao(inativo.CODIGO, Permissoes.Cancelamento, db));
                Assert.True(db.ACESSO.VerificaPermissao(garcom.CODIGO, Permissoes.FechamentoDePedido, db));
                Assert.False(db.ACESSO.VerificaPermissao(garcom.CODIGO, Permissoes.Cancelamento, db));
            }
        }
    }
}
