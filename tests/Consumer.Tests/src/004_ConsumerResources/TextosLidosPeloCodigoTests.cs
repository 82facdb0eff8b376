using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Consumer.Data.Context;
using Consumer.Services.Financeiro;
using Consumer.Services.V20.Pedidos.Formatadores;
using Consumer.Tests.Data;
using MeldaNia.Dto;
using Xunit;

namespace Consumer.Tests.Resources
{
    // Textos de recurso que o código lê além de mostrar: formato de data e troca de CPF por CNPJ.
    [Collection("ConsumerDb")]
    public class TextosLidosPeloCodigoTests
    {
        private readonly ConsumerDbFixture fixture;

        public TextosLidosPeloCodigoTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
        }

        // FormatoRes.DataHora é o formato da data de fechamento na recusa de um caixa fechado.
        [Fact]
        public void CaixaFechadoInformaDataDoFechamento()
        {
            using (var db = new ConsumerContext(fixture.ConnectionString))
            {
                var caixa = db.Database.SqlQuery<int>("select cast(gen_id(GEN_CAIXA_ID, 1) as integer) from rdb$database").First();
                db.Database.ExecuteSqlCommand("insert into CAIXA (CODIGO, CODIGOUSUARIO, DATAABERTURA, DATAFECHAMENTO, SALDOINICIAL) values (@p0, 0, @p1, @p2, 0)",
                    caixa, new DateTime(2024, 3, 5, 8, 0, 0), new DateTime(2024, 3, 5, 14, 30, 0));

                var resposta = new CaixaService(db).CaixaEstaAberto(caixa);

                Assert.False(resposta.Success);
                Assert.Contains("05/03/2024 14:30", resposta.Message);
            }
        }

        // Cupom MeldaNia: documento com mais de 14 caracteres troca CPF por CNPJ no texto.
        [Fact]
        public void CupomMeldaNiaTrocaCpfPorCnpj()
        {
            var pedido = new MdPedidoDto
            {
                ShortId = "AB12", DescricaoTipoEntrega = "Retirada", DataInsert = new DateTime(2024, 1, 1, 12, 0, 0),
                MdClienteDto = new MdClienteDto { Nome = "Ana" }, MdItensDto = new List<MdPedidoItemDto>(),
                ValorItens = 10m, CPFNotaFiscal = "12.345.678/0001-90",
            };

            var linhas = new FormatadorCupomMeldaNia().FormatarPedido(pedido).ToString()
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains("CNPJ", linhas.Single(l => l.EndsWith(" 12.345.678/0001-90")));
        }
    }
}
