/*
 * Checks how NFeService reconciles fiscal-note requests in the local tables with what the fiscal
 * service reports, and how it deletes a note without an order. The two async tests seed an NFINFO
 * row with an active EmitirNota request and call ServicosLocais.Iniciar. They then send a note
 * through ServicoTSNFe, cancelling it in one case, and call ResolverSolicitacoesAsync filtered to
 * that NFINFO code so the result is written to NFE. The last test inserts an NFE row directly and
 * removes it with ExcluirRegistroNota.
 */
using System;
using System.Threading.Tasks;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using Consumer.Services;
using Consumer.Services.Fiscal.Info;
using Consumer.Services.Fiscal.NFe;
using Consumer.Tests.Data;
using Consumer.Tests.Suporte;
using MelvoLix;
using MelvoLix.Commom;
using MelvoLix.Commom.NFeNFCe;
using MelvoLix.NFe;
using Xunit;

namespace Consumer.Tests.Servicos
{
    [Collection("ConsumerDb")]
    public class ResolucaoNFeServicoTests
    {
        private readonly ConsumerDbFixture fixture;
        private readonly TpBanco banco;
        /// <summary>
        /// Collects the services' error messages, which the resolution assertions append to their
        /// failure text.
        /// </summary>
        private readonly LogTeste log = new LogTeste();

        public ResolucaoNFeServicoTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
            banco = new TpBanco(fixture.ConnectionString);
            banco.Configurar(new ServiceFactory(null, fixture.ConnectionString));
        }

        // Resolução de uma solicitação de emissão: a NF-e que chegou ao serviço fiscal (o stand-in de Suporte/ServicosLocais)
        // sem documento do destinatário, mas cujo retorno do envio se perdeu, é importada com NUMERODOCUMENTODESTINATARIO vazio.
        [Fact]
        public async Task NotaSemDocumentoDoDestinatarioEhImportada()
        {
            // The seeded NFINFO and the content sent below share UF 35, model 55, series 1 and
            // number 7001. The cancellation test uses 7002 instead.
            var info = banco.Inserir("insert into NFINFO (CODNFTIPO, B02_CUF, B03_CNF, B06_MOD, B07_SERIE, B11A_IDDEST, B11_TPNF, B24_TPAMB, B25A_INDFINAL, B25B_INDPRES, B25_FINNFE, B26_PROCEMI, C21_CRT, B12_CMUNFG, W07_VPROD, W16_VNF, INSERIDOEM) "
                + "values (1, 35, 7001, 55, 1, 1, 1, 2, 1, 1, 1, 0, 1, 3550308, 19, 19, @p0) returning CODIGO", DateTime.Now);
            // An active request whose ACAO is the EmitirNota description, tied to this NFINFO
            // code.
            banco.Inserir("insert into SOLICNFINFO (CODNFINFO, ACAO, ATIVO, INSERIDOEM) values (@p0, @p1, '1', @p2) returning CODIGO", info, AcoesNF.EmitirNota.GetDescription(), DateTime.Now);
            // Iniciar runs after the local seeding and before the first send.
            ServicosLocais.Iniciar();
            var conteudo = new ConteudoEmissao
            {
                cUF_B02 = 35, cNF_B03 = 7001, mod_B06 = 55, serie_B07 = 1, nNF_B08 = 7001, tpEmis_B22 = 1, natOp_B04 = "VENDA",
                dhEmi_B09 = new DateTimeOffset(2020, 12, 1, 10, 0, 0, TimeSpan.FromHours(-3)), tpAmb_B24 = TiposAmbiente.Homologacao, vNF_W16 = 19m,
                BlocoC = new NFeBlocoCEmitente { CNPJ_C02 = "12345678000190", UF_C12 = "SP", CRT_C21 = RegimesTributarios.SimplesNacional },
                BlocoE = new NFeBlocoEDestinatario { TipoDocumentoDestinatario = TiposDocumentoDestinatario.Nenhum }
            };
            // The note goes out directly through ServicoTSNFe, not through NFeService, so locally
            // only the request exists when resolution starts.
            var envio = await new ServicoTSNFe(log).EnviarAsync(FactoryNFe.Selecionar(TiposAmbiente.Homologacao),
                new DadosEnvioNFe { Grupo = "g", Cnpj = "12345678000190", ConteudoTx2 = new GeradorTx2NFeNFCe { Conteudo = conteudo }.ConverterParaTx2(false) });
            Assert.True(envio.Success, envio.ErrorMessage);

            var resposta = await new NFeService(log, fixture.ConnectionString).ResolverSolicitacoesAsync(
                new ParametroServicoTecnoSpeed { TipoAmbiente = TiposAmbiente.Homologacao, Cnpj = "12345678000190", Grupo = "g", Usuario = "u", Senha = "s" },
                new FiltroSolicitacaoNFInfo { CodNFInfo = info });

            Assert.True(resposta.Success, resposta.Message + " " + string.Join(" | ", log.Erros));
            // With TiposDocumentoDestinatario.Nenhum, the stored recipient document must be an
            // empty string.
            Assert.Equal("", banco.Ler("select NUMERODOCUMENTODESTINATARIO from NFE where CODNFINFO = @p0", info));
            // EnviarAsync returns comma-separated text whose second field is the access key, and
            // resolution must store that same key in NFE.
            Assert.Equal(envio.Model.Split(',')[1], banco.Ler("select CHAVEACESSO from NFE where CODNFINFO = @p0", info));
        }

        // A NF-e cancelada no serviço fiscal (cStat 135, o evento de cancelamento registrado) é importada como cancelada.
        [Fact]
        public async Task NotaCanceladaNoServicoEhImportadaComoCancelada()
        {
            var info = banco.Inserir("insert into NFINFO (CODNFTIPO, B02_CUF, B03_CNF, B06_MOD, B07_SERIE, B11A_IDDEST, B11_TPNF, B24_TPAMB, B25A_INDFINAL, B25B_INDPRES, B25_FINNFE, B26_PROCEMI, C21_CRT, B12_CMUNFG, W07_VPROD, W16_VNF, INSERIDOEM) "
                + "values (1, 35, 7002, 55, 1, 1, 1, 2, 1, 1, 1, 0, 1, 3550308, 19, 19, @p0) returning CODIGO", DateTime.Now);
            banco.Inserir("insert into SOLICNFINFO (CODNFINFO, ACAO, ATIVO, INSERIDOEM) values (@p0, @p1, '1', @p2) returning CODIGO", info, AcoesNF.EmitirNota.GetDescription(), DateTime.Now);
            ServicosLocais.Iniciar();
            var conteudo = new ConteudoEmissao
            {
                cUF_B02 = 35, cNF_B03 = 7002, mod_B06 = 55, serie_B07 = 1, nNF_B08 = 7002, tpEmis_B22 = 1, natOp_B04 = "VENDA",
                dhEmi_B09 = new DateTimeOffset(2020, 12, 1, 10, 0, 0, TimeSpan.FromHours(-3)), tpAmb_B24 = TiposAmbiente.Homologacao, vNF_W16 = 19m,
                BlocoC = new NFeBlocoCEmitente { CNPJ_C02 = "12345678000190", UF_C12 = "SP", CRT_C21 = RegimesTributarios.SimplesNacional },
                BlocoE = new NFeBlocoEDestinatario { TipoDocumentoDestinatario = TiposDocumentoDestinatario.Nenhum }
            };
            var ambiente = FactoryNFe.Selecionar(TiposAmbiente.Homologacao);
            var envio = await new ServicoTSNFe(log).EnviarAsync(ambiente,
                new DadosEnvioNFe { Grupo = "g", Cnpj = "12345678000190", ConteudoTx2 = new GeradorTx2NFeNFCe { Conteudo = conteudo }.ConverterParaTx2(false) });
            Assert.True(envio.Success, envio.ErrorMessage);
            // The cancellation uses the key from the send response and must succeed before
            // resolution runs.
            var cancelamento = await new ServicoTSNFe(log).CancelarAsync(ambiente,
                new DadosCancelamentoNFe { Grupo = "g", Cnpj = "12345678000190", ChaveNota = envio.Model.Split(',')[1], Justificativa = "Venda desfeita pelo cliente" });
            Assert.True(cancelamento.Sucesso, cancelamento.Mensagem);

            var resposta = await new NFeService(log, fixture.ConnectionString).ResolverSolicitacoesAsync(
                new ParametroServicoTecnoSpeed { TipoAmbiente = TiposAmbiente.Homologacao, Cnpj = "12345678000190", Grupo = "g", Usuario = "u", Senha = "s" },
                new FiltroSolicitacaoNFInfo { CodNFInfo = info });

            Assert.True(resposta.Success, resposta.Message + " " + string.Join(" | ", log.Erros));
            // After resolution the NFE row for this request carries SituacoesNFCe.Cancelada.
            Assert.Equal((short)SituacoesNFCe.Cancelada, Convert.ToInt16(banco.Ler("select CODIGOSITUACAO from NFE where CODNFINFO = @p0", info)));
        }

        // Uma NF-e não autorizada sem pedido (CODIGOPEDIDO nulo, como as da reclassificação) pode ser excluída.
        [Fact]
        public void NotaSemPedidoEhExcluida()
        {
            // CODIGOPEDIDO is left out of the insert, so the row has no order.
            var nota = banco.Inserir("insert into NFE (DATAHORAEMISSAO, CODIGOSITUACAO, SERIE, NUMERO, CHAVEACESSO, VALOR, CODIGOTIPODOCUMENTO, NUMERODOCUMENTODESTINATARIO) "
                + "values (@p0, 3, 1, 7101, '', 19, 0, '') returning CODIGO", DateTime.Now);

            var resposta = new NFeService(log, fixture.ConnectionString).ExcluirRegistroNota(nota, new ExcluirRegistroNotaParam { Justificativa = "Teste", Usuario = "u" });

            Assert.True(resposta.Success, resposta.Message + " " + resposta.ErrorMessage);
            // ExcluirRegistroNota removes the row itself; a count of zero shows no NFE row with
            // that code remains.
            Assert.Equal(0, Convert.ToInt32(banco.Ler("select count(*) from NFE where CODIGO = @p0", nota)));
        }
    }
}
