using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.CustomQueries.Geral;
using CALVONO.Consumer.Data.Entities;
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
    }
}
