/*
 * Tests the manager API by fetching the logged-in customer, catching any exception so the result
 * always comes back as a DiagnosticoServicoModel.
 */
using Consumer.Services.Config;
using static Consumer.Services.PedidoOnline.ApiHelper;
using static CALVONO.Common.Extensions.ConcatenacaoExtensions;
using static CALVONO.Common.Extensions.ExceptionExtensions;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Consumer.Services.Infra.Diagnostico
{
    public class DiagnosticoServicoManagerService : IDiagnosticoServicoService
    {
        public async Task<DiagnosticoServicoModel> RodarTesteAsync()
        {
            var retorno = new DiagnosticoServicoModel(DiagnosticoServicoEnum.Manager);

            try
            {
                var resposta = await ApiManager.GetLoggedCustomerAsync();
                // Success follows the response's Success flag, not the HTTP status, unlike the
                // auth and polling tests, which check for 200.
                if (resposta.Success)
                {
                    retorno.Sucesso = true;
                    retorno.MensagemSucesso = "Usuário obtido com sucesso.";
                }
                else
                {
                    // On failure the response's own exception is recorded, and its messages are
                    // joined with new lines.
                    retorno.Excecao = resposta.Exception;
                    retorno.MensagemErro = resposta.Exception.Messages().Concatenar(Environment.NewLine, true);
                }

                // The status code is cast to the nullable enum and recorded for success and
                // failure alike.
                retorno.CodigoRespostaHttp = (HttpStatusCode?)resposta.HttpStatusCodeResponse;
            }
            catch (Exception ex)
            {
                retorno.Excecao = ex;
                retorno.MensagemErro = ex.Messages().Concatenar(Environment.NewLine, true);
            }

            return retorno;
        }
    }
}
