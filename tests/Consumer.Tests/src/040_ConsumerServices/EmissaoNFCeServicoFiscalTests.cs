using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALVONO.Common.Fiscal;
using Consumer.Services.Fiscal.NFCe;
using Consumer.Tests.Suporte;
using MelvoLix;
using MelvoLix.NFCe;
using Xunit;

namespace Consumer.Tests.Fiscal
{
    [Collection("ConsumerDb")] // MANAGERSAAS_ADDRESS é do processo: não corre junto da ResolucaoNFeServicoTests
    public class EmissaoNFCeServicoFiscalTests
    {
        // Envio do TX2 ao serviço fiscal (stand-in local via MANAGERSAAS_ADDRESS) e leitura do retorno
        // como o NFCeService faz: separado por tabulação, status 100 = autorizada.
        [Fact]
        public async Task EnvioAoServicoFiscalLocalRetornaNotaAutorizada()
        {
            const string chave = "35201212345678000190650010000000011000000010";
            using (var servidor = new ServidorHttpLocal(200, $"123456\t{chave}\t100\tAutorizado o uso da NF-e"))
            {
                Environment.SetEnvironmentVariable("MANAGERSAAS_ADDRESS", servidor.Endereco);
                try
                {
                    var ambiente = FactoryNFCe.SelecionarAmbienteOnline(TiposAmbiente.Homologacao, ModelosDocumentoFiscal.NFCe);
                    ambiente.Autorizacao = new ParametroServicoTecnoSpeed { Usuario = "usuario", Senha = "senha" }.ObterAutorizacao();

                    var envio = await new ServicoTSNFCe(null).EnviarAsync(ambiente,
                        new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Arquivo", "formato=tx2") });
                    var pedido = await servidor.Pedido;
                    var retorno = new TratamentoRetornoEnvio(null, envio.Model).TratarRetornoEnvio(SeparadoresResultado.TABULACAO);

                    Assert.Equal("POST", pedido.metodo);
                    Assert.EndsWith("/ManagerAPIWeb/nfce/envia", pedido.url);
                    Assert.Equal("Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("usuario:senha")), pedido.autorizacao);
                    Assert.Equal("Arquivo=formato%3Dtx2", pedido.corpo);
                    Assert.Equal(chave, retorno.Model.ChaveAcesso);
                    Assert.Equal(SituacoesNFCe.Autorizada, CupomFiscalHelper.VerificarAutorizacao(retorno.Model.CodigoStatus, retorno.Model.MensagemStatus, ModelosDocumentoFiscal.NFCe));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MANAGERSAAS_ADDRESS", null);
                }
            }
        }
    }
}
