/*
 * Tests the authentication service by requesting a token with the stored credentials and reporting
 * the outcome in a DiagnosticoServicoModel. RodarTesteAsync never lets an exception out; errors
 * land in Excecao and MensagemErro.
 */
using Consumer.Auth.Provider;
using Consumer.Auth.Provider.Models.Auth;
using Consumer.Services.Config;
using Consumer.Services.Auth;
using System;
using System.Net;
using static CALVONO.Common.Extensions.ConcatenacaoExtensions;
using static CALVONO.Common.Extensions.ExceptionExtensions;
using System.Threading.Tasks;

namespace Consumer.Services.Infra.Diagnostico
{
    public class DiagnosticoServicoAuthService : IDiagnosticoServicoService
    {
        /// <summary>
        /// Set by the constructor; the internal setter lets code in this assembly replace them
        /// before a test runs.
        /// </summary>
        public AuthenticateCredentialsRequest Credenciais { get; internal set; }

        public DiagnosticoServicoAuthService(AuthenticateCredentialsRequest credenciais)
        {
            Credenciais = credenciais;
        }

        public async Task<DiagnosticoServicoModel> RodarTesteAsync()
        {
            var retorno = new DiagnosticoServicoModel(DiagnosticoServicoEnum.Auth);

            try
            {
                var authClient = AuthClient.CreateClient(AuthApiConfig.GetApiSettings());

                var resposta = await authClient.Auth.AuthenticateAsync(Credenciais);

                // Only HTTP 200 counts as success; 201 or any other status is reported as a
                // failure with the API's error message.
                if (resposta.StatusCode == HttpStatusCode.OK)
                {
                    retorno.Sucesso = true;
                    retorno.MensagemSucesso = "Token obtido com sucesso.";
                }
                else
                {
                    retorno.Sucesso = false;
                    retorno.MensagemErro = resposta.ErrorMessage;
                }

                retorno.CodigoRespostaHttp = resposta.StatusCode;
            }
            catch (Exception ex)
            {
                // On an exception CodigoRespostaHttp stays null and Sucesso keeps its default
                // false; the messages from ex.Messages() are joined with new lines.
                retorno.Excecao = ex;
                retorno.MensagemErro = ex.Messages().Concatenar(Environment.NewLine, true);
            }

            return retorno;
        }
    }
}
