/*
 * Tests the parser that turns a comma-separated query response into NFC-e note items, using a
 * field list that names each column, and checks that NF-e and NF-Se query objects put the
 * requested view into their query string. Each response line becomes one item, and lines whose
 * value count differs from the field list are dropped. Error text and the "not found" reply both
 * fail, but the raw text is kept on the model.
 */
using CALVONO.Common.Fiscal;
using MelvoLix.Commom;
using MelvoLix.NFe;
using MelvoLix.NFSe;
using Xunit;

namespace Consumer.Tests.MelvoLix
{
    public class RetornoConsultaNFParserTests
    {
        /// <summary>
        /// Field order used by most tests: each response line must carry exactly these six values,
        /// mapped to item properties in this order.
        /// </summary>
        private const string Campos = "chave,serie,nnf,cstat,situacao,motivo";

        /// <summary>
        /// Each test builds a new parser with a null first argument and the NFC-e model.
        /// </summary>
        private static RetornoConsultaNFParser Parser() => new RetornoConsultaNFParser(null, ModelosDocumentoFiscal.NFCe);

        [Fact]
        public void RespostaDoServicoViraUmaNotaPorLinha()
        {
            var resposta = Parser().Parse(
                "41260311111111111111650010000001231000001234,1,123,100,AUTORIZADA,Autorizado o uso da NF-e\n" +
                "41260311111111111111650010000001241000001240,1,124,101,CANCELADA,Cancelamento homologado", Campos);

            Assert.True(resposta.Success);
            // Two response lines give two items, kept in response order.
            Assert.Equal(2, resposta.Model.Itens.Count);
            var nota = resposta.Model.Itens[0];
            Assert.Equal(123, nota.NumNF);
            Assert.Equal((short)100, nota.CodStat);
            Assert.Equal("AUTORIZADA", nota.Situacao);
            Assert.Equal("Autorizado o uso da NF-e", nota.Motivo);
            Assert.Equal("CANCELADA", resposta.Model.Itens[1].Situacao);
        }

        [Fact]
        public void ConsultaDaNFeLevaAVisaoPedida()
        {
            var consulta = new DadosConsultaNFe { Grupo = "edoc", Cnpj = "08187168000160", Visao = "TspdNFeVWConsulta" };

            Assert.Contains("&Visao=TspdNFeVWConsulta", consulta.RetornarQueryString());
        }

        [Fact]
        public void ConsultaDaNFSeLevaAVisaoPedida()
        {
            var consulta = new DadosConsulta { Grupo = "edoc", Cnpj = "08187168000160", Visao = "TspdNFSeVWConsulta" };

            Assert.Contains("&Visao=TspdNFSeVWConsulta", consulta.RetornarQueryString());
        }

        [Fact]
        public void LinhaComOutraQuantidadeDeCamposEhDescartada()
        {
            // The second line has three values against six fields, so it is discarded while the
            // parse still succeeds with the one full line.
            var resposta = Parser().Parse("41260311111111111111650010000001231000001234,1,123,100,AUTORIZADA,Autorizado\nchave,1,124", Campos);

            Assert.True(resposta.Success);
            Assert.Single(resposta.Model.Itens);
        }

        // Só os campos de cancelamento pedidos: a série vem da chave de cancelamento e o protocolo fica o seu.
        [Fact]
        public void RespostaSoComCamposDeCancelamento()
        {
            // The field list here differs from Campos, so the first value is read as the
            // cancellation protocol and the second as the cancellation key.
            var resposta = Parser().Parse("135260000000001,41260311111111111111650010000001241000001240", "nprotcanc,chavecanc");

            Assert.True(resposta.Success, resposta.ErrorMessage);
            var nota = Assert.Single(resposta.Model.Itens);
            Assert.Equal(135260000000001L, nota.NumProtCancelamento);
            Assert.Equal(1, nota.Serie);
        }

        /// <summary>
        /// Both inputs fail and keep the raw text in MensagemOriginal, but only the "not found"
        /// reply sets NenhumItemEncontrado; the model is present even on failure.
        /// </summary>
        [Theory]
        [InlineData("EXCEPTION,EspdManSaaSException,Grupo inexistente", false)]
        [InlineData("Nenhum registro encontrado", true)]
        public void ErroOuNadaEncontradoFalham(string conteudo, bool nenhumItem)
        {
            var resposta = Parser().Parse(conteudo, Campos);

            Assert.False(resposta.Success);
            Assert.Equal(nenhumItem, resposta.Model.NenhumItemEncontrado);
            Assert.Equal(conteudo, resposta.Model.MensagemOriginal);
        }
    }
}
