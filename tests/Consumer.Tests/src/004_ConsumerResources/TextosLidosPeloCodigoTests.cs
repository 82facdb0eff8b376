using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Services.V20.Pedidos.Formatadores;
using Consumer.Tests.Data;
using MeldaNia.Dto;
using Xunit;

namespace Consumer.Tests.Resources
{
    // Textos de recurso que o código lê além de mostrar: troca de CPF por CNPJ (o formato de data da recusa de
    // um caixa fechado: PagamentoServicosTests).
    [Collection("ConsumerDb")]
    public class TextosLidosPeloCodigoTests
    {
        private readonly ConsumerDbFixture fixture;

        public TextosLidosPeloCodigoTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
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
