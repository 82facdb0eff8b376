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
using Xunit;

namespace Consumer.Tests.Servicos
{
    [Collection("ConsumerDb")]
    public class ResolucaoNFeServicoTests
    {
        private readonly ConsumerDbFixture fixture;
        private readonly TpBanco banco;
        private readonly LogTeste log = new LogTeste();

        public ResolucaoNFeServicoTests(ConsumerDbFixture fixture)
        {
            this.fixture = fixture;
            banco = new TpBanco(fixture.ConnectionString);
            banco.Configurar(new ServiceFactory(null, fixture.ConnectionString));
        }

        // Resolução de uma solicitação de emissão: a NF-e que o serviço fiscal (stand-in local) devolve sem documento do
        // destinatário é importada com NUMERODOCUMENTODESTINATARIO vazio.
        [Fact]
        public async Task NotaSemDocumentoDoDestinatarioEhImportada()
        {
            var info = banco.Inserir("insert into NFINFO (CODNFTIPO, B02_CUF, B03_CNF, B06_MOD, B07_SERIE, B11A_IDDEST, B11_TPNF, B24_TPAMB, B25A_INDFINAL, B25B_INDPRES, B25_FINNFE, B26_PROCEMI, C21_CRT, B12_CMUNFG, W07_VPROD, W16_VNF, INSERIDOEM) "
                + "values (1, 35, 7001, 55, 1, 1, 1, 2, 1, 1, 1, 0, 1, 3550308, 19, 19, @p0) returning CODIGO", DateTime.Now);
            banco.Inserir("insert into SOLICNFINFO (CODNFINFO, ACAO, ATIVO, INSERIDOEM) values (@p0, @p1, '1', @p2) returning CODIGO", info, AcoesNF.EmitirNota.GetDescription(), DateTime.Now);

            using (var servidor = new ServidorHttpLocal(200, "1,35201212345678000190550010000070011000070010,7001,1,7001,100,AUTORIZADA,Autorizado o uso da NF-e,2020-12-01,19.00,,", "/ManagerAPIWeb/nfe"))
            {
                Environment.SetEnvironmentVariable("MANAGERSAAS_ADDRESS", new Uri(servidor.Endereco).GetLeftPart(UriPartial.Authority));
                try
                {
                    var resposta = await new NFeService(log, fixture.ConnectionString).ResolverSolicitacoesAsync(
                        new ParametroServicoTecnoSpeed { TipoAmbiente = TiposAmbiente.Homologacao, Cnpj = "12345678000190", Grupo = "g", Usuario = "u", Senha = "s" },
                        new FiltroSolicitacaoNFInfo { CodNFInfo = info });

                    Assert.True(resposta.Success, resposta.Message + " " + string.Join(" | ", log.Erros));
                    Assert.Equal("", banco.Ler("select NUMERODOCUMENTODESTINATARIO from NFE where CODNFINFO = @p0", info));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MANAGERSAAS_ADDRESS", null);
                }
            }
        }
    }
}
