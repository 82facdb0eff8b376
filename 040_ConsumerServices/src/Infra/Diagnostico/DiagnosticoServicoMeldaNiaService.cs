/*
 * Tests the provider's polling endpoint with the access token passed to the constructor and
 * reports the result as a DiagnosticoServicoModel; exceptions are caught and recorded, never
 * rethrown.
 */
using Consumer.Services.Config;
using Consumer.Services.PedidoOnline;
using MeldaNia.Provider;
using MeldaNia.Provider.Models.Polling;
using static CALVONO.Common.Extensions.ConcatenacaoExtensions;
using static CALVONO.Common.Extensions.ExceptionExtensions;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Consumer.Services.Infra.Diagnostico
{
    public class DiagnosticoServicoMeldaNiaService : IDiagnosticoServicoService
    {
        public DiagnosticoServicoMeldaNiaService(string accessToken)
        {
            AccessToken = accessToken;
        }

        public bool UsarNovaApi { get; }
        public string AccessToken { get; }

        public async Task<DiagnosticoServicoModel> RodarTesteAsync()
        {
            var retorno = new DiagnosticoServicoModel(DiagnosticoServicoEnum.MeldaNiaPolling);

            try
            {
                var client = MeldaNiaClient.CreateClient(MeldaNiaApiConfig.GetApiSettings());
                // The polling request carries only the access token, and a fresh client is built
                // from the API settings on every run.
                var request = new SendPollingMerchantRequest(AccessToken);
                var resposta = await client.Polling.PollingAsync(request);

                if (resposta.StatusCode == HttpStatusCode.OK)
                {
                    retorno.Sucesso = true;
                    retorno.MensagemSucesso = "Pooling obtido com sucesso.";
                }
                else
                {
                    // On a non-200 status only MensagemErro is set; Sucesso keeps its default
                    // false, and the status code is still recorded below.
                    retorno.MensagemErro = resposta.ErrorMessage;
                }

                retorno.CodigoRespostaHttp = resposta.StatusCode;
            }
            catch (Exception ex)
            {
                // An exception before the call returns leaves CodigoRespostaHttp null.
                retorno.Excecao = ex;
                retorno.MensagemErro = ex.Messages().Concatenar(Environment.NewLine, true);
            }

            return retorno;
        }
    }
}
