/*
 * Builds an NFC-e (model 65) order in homologation with one item and one payment, turns it into
 * TX2 text through GeradorTx2NFeNFCe and checks the lines. It looks at the lot header, the fields
 * of each group, the item and payment blocks, and confirms that an unidentified consumer gets no
 * recipient fields.
 */
using CALVONO.Common.Fiscal;
using MelvoLix.Commom;
using MelvoLix.Commom.NFeNFCe;
using MelvoLix.NFe;
using System;
using System.Linq;
using Xunit;

namespace Consumer.Tests.MelvoLix
{
    public class GeradorTx2NFCeTests
    {
        /// <summary>
        /// The issuer is under Simples Nacional, so the item carries a CSOSN. The document type
        /// passed in decides whether the recipient group E is written.
        /// </summary>
        private static ConteudoEmissao Pedido(TiposDocumentoDestinatario tipoDocumento)
        {
            var conteudo = new ConteudoEmissao
            {
                mod_B06 = 65,
                serie_B07 = 1,
                nNF_B08 = 123,
                natOp_B04 = "VENDA",
                dhEmi_B09 = new DateTimeOffset(2026, 3, 10, 12, 0, 0, TimeSpan.FromHours(-3)),
                tpAmb_B24 = TiposAmbiente.Homologacao,
                indPres_B25b = IndicadoresPresenca.OperacaoPresencial,
                BlocoC = new NFeBlocoCEmitente { CNPJ_C02 = "11111111111111", UF_C12 = "PR", CRT_C21 = RegimesTributarios.SimplesNacional },
                BlocoE = new NFeBlocoEDestinatario { TipoDocumentoDestinatario = tipoDocumento, CPF_E03 = "12345678909", xNome_E04 = "Maria" }
            };
            conteudo.ListaItens.Add(new ConteudoEmissaoItem { nItem_H02 = 1, cProd_I02 = "10", xProd_I04 = "PIZZA", CFOP_I08 = 5102, CSOSN_N12a = "102", CST_Q06 = "49", CST_S06 = "49" });
            conteudo.ListaPagamentos.Add(new ConteudoEmissaoPagamento { tPag_YA02 = 1, vPag_YA03 = 40m });
            return conteudo;
        }

        private static string[] Linhas(ConteudoEmissao conteudo)
        {
            // ConverterParaTx2 gives all lines in one string. Splitting on NewLine and dropping
            // empty entries leaves one entry per field or command.
            var tx2 = new GeradorTx2NFeNFCe { Conteudo = conteudo }.ConverterParaTx2(false);
            return tx2.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void NFCeDeUmPedidoViraTx2ComCabecalhoItemEPagamento()
        {
            var linhas = Linhas(Pedido(TiposDocumentoDestinatario.Cpf));

            Assert.Equal(new[] { "numLote=0", "formato=tx2", "INCLUIR" }, linhas.Take(3));
            Assert.Equal("SALVAR", linhas.Last());
            Assert.Contains("mod_B06=65", linhas);
            Assert.Contains("nNF_B08=123", linhas);
            Assert.Contains("CPF_E03=12345678909", linhas);
            Assert.Contains("xNome_E04=Maria", linhas);
            Assert.Contains("CSOSN_N12a=102", linhas);
            // Under Simples Nacional, CSOSN_N12a is written and no CST_N12 line is. No CNPJ_X04
            // line is expected for this order either.
            Assert.DoesNotContain(linhas, l => l.StartsWith("CST_N12"));
            Assert.DoesNotContain(linhas, l => l.StartsWith("CNPJ_X04"));
            var item = Array.IndexOf(linhas, "INCLUIRITEM");
            // The item's field lines sit between INCLUIRITEM and SALVARITEM, after the header.
            Assert.True(item > 0 && Array.IndexOf(linhas, "SALVARITEM") > item);
            Assert.Contains("INCLUIRPARTE=YA", linhas);
            // Payment type 1 is written two digits wide, as 01.
            Assert.Contains("tPag_YA02=01", linhas);
        }

        [Fact]
        public void ConsumidorNaoIdentificadoNaoGeraGrupoE()
        {
            var linhas = Linhas(Pedido(TiposDocumentoDestinatario.Nenhum));

            Assert.DoesNotContain(linhas, l => l.StartsWith("CPF_E03") || l.StartsWith("xNome_E04"));
        }
    }
}
