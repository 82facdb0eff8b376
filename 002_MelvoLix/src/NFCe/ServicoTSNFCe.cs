/*
 * Calls the NFC-e service over HTTP. Each method takes a URL from an AmbienteNFCe, creates a
 * ServicoHttp with the shared Logger, sends with ambiente.Autorizacao and wraps the outcome in a
 * response object. Request data comes from the FormatadorNFCe form and query builders, and raw
 * returns are parsed by RetornoReenvioNFCe, RetornoAtualicacaoConfigNFCe or TratamentoRetornoNFCe.
 * Exceptions raised inside each try block become failed responses carrying the innermost exception
 * message, so callers check Success instead of catching.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelvoLix.NFCe
{
    public class ServicoTSNFCe : ServicoTSBase
    {
        public ServicoTSNFCe(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Posts the caller's pairs as they stand and returns ServicoHttp's own response unchanged.
        /// The body text is built up front only so it can be logged if the call fails.
        /// </summary>
        public async Task<SingleResponse<string>> EnviarAsync(AmbienteNFCe ambiente, List<KeyValuePair<string, string>> listaKV)
        {
            SingleResponse<string> resposta = null;

            string url = ambiente.UrlEnviar;
            string conteudo = listaKV.ToArray().ToStringNewLines();

            try
            {
                // Only this method passes an explicit timeout; the others use whatever ServicoHttp
                // applies by default.
                TimeSpan timeout = TimeSpan.FromMinutes(10);

                var servicoHttp = new ServicoHttp(Logger);

                resposta = await servicoHttp.EnviarPostAsync(ambiente.Autorizacao, url, listaKV.ToArray(), timeout);
            }
            catch (Exception ex)
            {
                // Here the request details are recorded only on failure, whereas the query and
                // import methods record them before sending.
                RegistrarSolicitacao(nameof(EnviarAsync), ambiente.Autorizacao, url, conteudo);
                Logger?.WriteException(ex);

                resposta = new SingleResponse<string>(false, ("Ocorreu um problema durante o envio: " + ex.GetInnerMostExceptionMessage()));
            }

            return resposta;
        }

        /// <summary>
        /// A successful response carries the parsed RetornoReenvioNFCe. Callers check its Sucesso,
        /// which RetornoReenvioNFCe sets true only for status code 100.
        /// </summary>
        public async Task<SingleResponse<RetornoReenvioNFCe>> ReenviarAsync(AmbienteNFCe ambiente, DadosEnvioNFCe dados)
        {
            SingleResponse<RetornoReenvioNFCe> resposta = null;
            string chamadaComRetorno = null;

            string url = ambiente.UrlEnviar;
            var form = dados.RetornarConteudoForm();
            string conteudo = form.ToStringNewLines();

            try
            {
                var servicoHttp = new ServicoHttp(Logger);

                chamadaComRetorno = await servicoHttp.EnviarPostAsync(ambiente.Autorizacao, url, form);

                RetornoReenvioNFCe tratamentoRetorno = new RetornoReenvioNFCe();
                // Parsed with the Virgula separator into the fields RetornoReenvioNFCe expects:
                // lot number, key, status code and message, in that order. If parsing fails, the
                // raw return goes into the failure message.
                if (tratamentoRetorno.TratarRetorno(chamadaComRetorno, null, SeparadoresResultado.Virgula))
                {
                    resposta = new SingleResponse<RetornoReenvioNFCe>()
                    {
                        Model = tratamentoRetorno
                    };
                }
                else
                {
                    resposta = new SingleResponse<RetornoReenvioNFCe>(false, ("Não foi possível tratar o retorno: " + chamadaComRetorno));
                }
            }
            catch (Exception ex)
            {
                RegistrarSolicitacao(nameof(ReenviarAsync), ambiente.Autorizacao, url, conteudo);

                resposta = new SingleResponse<RetornoReenvioNFCe>(false, ("Ocorreu um problema durante o envio: " + ex.GetInnerMostExceptionMessage()));
            }

            return resposta;
        }

        public async Task<SingleResponse<RetornoAtualicacaoConfigNFCe>> AtualizarConfiguracoesSaaSAsync(AmbienteNFCe ambiente, DadosAtualizacaoConfigNFCe dados)
        {
            SingleResponse<RetornoAtualicacaoConfigNFCe> resposta = null;
            string chamadaComRetorno = null;

            // A GET with no body, so the recorded content is the placeholder N/I, and the settings
            // travel in the query string built by GetQueryString.
            string url = ambiente.UrlModo + "?" + dados.GetQueryString();

            RegistrarSolicitacao(nameof(AtualizarConfiguracoesSaaSAsync), ambiente.Autorizacao, url, "N/I");

            try
            {
                var servicoHttp = new ServicoHttp(Logger);

                chamadaComRetorno = await servicoHttp.EnviarGetAsync(ambiente.Autorizacao, url);

                RetornoAtualicacaoConfigNFCe tratamentoRetorno = new RetornoAtualicacaoConfigNFCe();
                // Same pattern as ReenviarAsync: Model is set only when the return is parsed;
                // otherwise the raw text is reported.
                if (tratamentoRetorno.TratarRetorno(chamadaComRetorno))
                {
                    resposta = new SingleResponse<RetornoAtualicacaoConfigNFCe>()
                    {
                        Model = tratamentoRetorno
                    };
                }
                else
                {
                    resposta = new SingleResponse<RetornoAtualicacaoConfigNFCe>(false, ("Não foi possível tratar o retorno: " + chamadaComRetorno));
                }
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<RetornoAtualicacaoConfigNFCe>(false, ("Ocorreu um problema durante o envio: " + ex.GetInnerMostExceptionMessage()));
            }

            return resposta;
        }

        public async Task<SingleResponse<string>> ConsultarAsync(AmbienteNFCe ambiente, DadosConsultaLocalNFCe dados)
        {
            SingleResponse<string> resposta = null;
            string url = ambiente.UrlConsultar;

            // Offline queries switch to UrlConsultarOffline, which only the local environment from
            // FactoryNFCe fills in.
            if (dados.Offline)
            {
                url = ambiente.UrlConsultarOffline;
            }

            url = url + "?" + dados.GetQueryString();

            RegistrarSolicitacao(nameof(ConsultarAsync), ambiente.Autorizacao, url, "N/I");

            try
            {
                var servicoHttp = new ServicoHttp(Logger);
                string response = await servicoHttp.EnviarGetAsync(ambiente.Autorizacao, url);
                // The raw service text is returned unparsed in Model, and callers interpret it
                // themselves.
                resposta = new SingleResponse<string>()
                {
                    Message = "Consulta realizada",
                    Model = response
                };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                resposta = new SingleResponse<string>(false, ("Ocorreu um erro ao realizar a consulta: " + ex.GetInnerMostExceptionMessage()));
            }

            return resposta;
        }

        public async Task<SingleResponse<string>> ConsultarOnlineAsync(AmbienteNFCe ambiente, DadosConsultaOnlineNFCe dados)
        {
            SingleResponse<string> resposta = null;

            // Always uses UrlConsultar, with a query string that also carries Grupo and Cnpj.
            string url = ambiente.UrlConsultar + "?" + dados.GetQueryString();

            RegistrarSolicitacao(nameof(ConsultarAsync), ambiente.Autorizacao, url, "N/I");

            try
            {
                var servicoHttp = new ServicoHttp(Logger);
                string response = await servicoHttp.EnviarGetAsync(ambiente.Autorizacao, url);


                resposta = new SingleResponse<string>()
                {
                    Message = "Consulta realizada",
                    Model = response
                };
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<string>(false, ("Ocorreu um problema durante a consulta: " + ex.GetInnerMostExceptionMessage()));
                Logger?.WriteException(ex);
            }

            return resposta;
        }

        /// <summary>
        /// Unlike the other methods, this one returns an ExecutionResponse. Its success comes from
        /// TratarRetornoImportacao checking that the first returned field is OK.
        /// </summary>
        public async Task<ExecutionResponse> ImportarXmlAsync(AmbienteNFCe ambiente, DadosImportacaoXMLNFCe dados)
        {
            ExecutionResponse resultado = null;
            string chamadaComRetorno = null;

            string url = ambiente.UrlImportar;
            var form = dados.RetornarConteudoForm();
            string conteudo = form.ToStringNewLines();

            // Recorded before sending, so the form content is logged whether or not the import
            // succeeds.
            RegistrarSolicitacao(nameof(ImportarXmlAsync), ambiente.Autorizacao, url, conteudo);

            try
            {
                var servicoHttp = new ServicoHttp(Logger);

                chamadaComRetorno = await servicoHttp.EnviarPostAsync(ambiente.Autorizacao, url, form);

                var tratamentoRetorno = new TratamentoRetornoNFCe(Logger, chamadaComRetorno);

                resultado = tratamentoRetorno.TratarRetornoImportacao(SeparadoresResultado.Virgula);
            }
            catch (Exception ex)
            {
                resultado = new ExecutionResponse(false, ("Ocorreu um problema durante o envio: " + ex.GetInnerMostExceptionMessage()));
            }

            return resultado;
        }
    }
}
