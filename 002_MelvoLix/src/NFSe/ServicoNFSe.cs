/*
 * Client for the NFSe web service. Each method takes an environment, which holds the URLs and the
 * Authorization value, and a request data object. It builds the request through the Formatador
 * extensions, logs it with RegistrarSolicitacao and calls the service. It then returns the
 * matching Retorno object. Send, resolve and cancel post forms through ServicoHttp, and print and
 * query use GET with a query string. Outside DescartarAsync, an exception raised after logging
 * becomes a Retorno with Sucesso false, a fixed Mensagem and the exception's message and type
 * name. Errors while building the request happen before the try and propagate.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using CALVONO.Common.Extensions;
using System;
using Consumer.CommonObjects.Logging;

namespace MelvoLix.NFSe
{
    public class ServicoNFSe : ServicoTSBase
    {
        /// <summary>
        /// The logger goes to the base class; the tests in TesteNFSe pass null.
        /// </summary>
        public ServicoNFSe(ILogger logger) : base(logger) { }
        public async Task<RetornoEnvio> EnviarAsync(AmbienteNFSe ambiente, DadosEnvio dados)
        {
            RetornoEnvio retorno = null;

            var urlFull = ambiente.UrlEnviar;
            // The form array is built once and used both for the log entry and for the post, so
            // the two cannot disagree.
            var body = dados.RetornarConteudoForm();
            var requisicao = body.ToStringNewLines();

            RegistrarSolicitacao(nameof(EnviarAsync), ambiente.Autorizacao, urlFull, requisicao);

            try
            {
                var servicoHttp = new ServicoHttp();
                var resultado = await servicoHttp.EnviarPostAsync(ambiente.Autorizacao, urlFull, body);

                retorno = new RetornoEnvio();
                // Parsing runs inside the try, so a reply that TratarRetorno cannot convert also
                // ends in the catch below.
                retorno.TratarRetorno(resultado);
            }
            catch(Exception ex)
            {
                // Mensagem gets a fixed text, while MensagemOriginal and TipoErro keep the
                // exception's own message and type name.
                retorno = new RetornoEnvio
                {
                    Sucesso = false,
                    Mensagem = "Ocorreu um problema durante o envio.",
                    MensagemOriginal = ex.Message,
                    TipoErro = ex.GetType().Name
                };
            }

            return retorno;
        }

        /// <summary>
        /// Same flow as EnviarAsync, posting the resolution form to UrlResolver.
        /// </summary>
        public async Task<RetornoResolucao> ResolverAsync(AmbienteNFSe ambiente, DadosResolucao dados)
        {
            RetornoResolucao retorno = null;

            var urlFull = ambiente.UrlResolver;
            var body = dados.RetornarConteudoForm();
            var requisicao = body.ToStringNewLines();

            RegistrarSolicitacao(nameof(ResolverAsync), ambiente.Autorizacao, urlFull, requisicao);

            try
            {
                var servicoHttp = new ServicoHttp();
                var resultado = await servicoHttp.EnviarPostAsync(ambiente.Autorizacao, urlFull, body);

                retorno = new RetornoResolucao();
                retorno.TratarRetorno(resultado);
            }
            catch (Exception ex)
            {
                retorno = new RetornoResolucao
                {
                    Sucesso = false,
                    Mensagem = "Ocorreu um problema durante a resolução.",
                    MensagemOriginal = ex.Message,
                    TipoErro = ex.GetType().Name
                };
            }

            return retorno;
        }
        /// <summary>
        /// Same flow as EnviarAsync, posting the cancellation form to UrlCancelar.
        /// </summary>
        public async Task<RetornoCancelamento> CancelarAsync(AmbienteNFSe ambiente, DadosCancelamento dados)
        {
            RetornoCancelamento retorno = null;

            var urlFull = ambiente.UrlCancelar;
            var body = dados.RetornarConteudoForm();
            var requisicao = body.ToStringNewLines();

            RegistrarSolicitacao(nameof(CancelarAsync), ambiente.Autorizacao, urlFull, requisicao);

            try
            {
                var servicoHttp = new ServicoHttp();
                var resultado = await servicoHttp.EnviarPostAsync(ambiente.Autorizacao, urlFull, body);

                retorno = new RetornoCancelamento();
                retorno.TratarRetorno(resultado);
            }
            catch (Exception ex)
            {
                retorno = new RetornoCancelamento
                {
                    Sucesso = false,
                    Mensagem = "Ocorreu um problema durante o cancelamento.",
                    MensagemOriginal = ex.Message,
                    TipoErro = ex.GetType().Name
                };
            }

            return retorno;
        }


		/// <summary>
		/// Unlike the other operations, this one is not logged, does not use ServicoHttp and has no
		/// try/catch. A network failure, a timeout (TaskCanceledException) or a non-success status
		/// (HttpRequestException from EnsureSuccessStatusCode) reaches the caller instead of
		/// producing a failed RetornoDescarte.
		/// </summary>
		public async Task<RetornoDescarte> DescartarAsync(AmbienteNFSe ambiente, DadosDescarte dados)
        {
            RetornoDescarte resultado;

            var client = new HttpClient();
            // 200000 ms is 200 seconds, replacing HttpClient's 100-second default.
            client.Timeout = TimeSpan.FromMilliseconds(200000);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
            // The environment's Authorization value is sent as Basic credentials; TesteNFSe fills
            // it from Credencial.ObterAutorizacao.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", ambiente.Autorizacao);

            // Encodes the pairs from RetornarConteudoForm as an application/x-www-form-urlencoded
            // body.
            var content = new FormUrlEncodedContent(dados.RetornarConteudoForm());

            var response = await client.PostAsync(ambiente.UrlDescartar, content);
            response.EnsureSuccessStatusCode();

            var texto = await response.Content.ReadAsStringAsync();

            resultado = new RetornoDescarte();
            resultado.TratarRetorno(texto);

            return resultado;
        }

        /// <summary>
        /// The requested Url type decides how the reply is handled. UrlDownloadPdf reads the reply
        /// as a stream and stores it, and any other value reads text and parses it with
        /// TratarRetorno.
        /// </summary>
        public async Task<RetornoImpressao> ImprimirAsync(AmbienteNFSe ambiente, DadosImpressao dados)
        {
            RetornoImpressao resultado;

            var urlFull = ambiente.UrlImprimir + "?" + dados.RetornarQueryString();

            RegistrarSolicitacao(nameof(ImprimirAsync), ambiente.Autorizacao, urlFull);

            try
            {
                // Created before the request so that either branch can fill the same object.
                resultado = new RetornoImpressao();

                if (dados.Url == TiposRetornoImpressao.UrlDownloadPdf)
                {
                    var servicoHttp = new ServicoHttp();
                    var retorno = await servicoHttp.EnviarGetStreamAsync(ambiente.Autorizacao, urlFull);
                    resultado.TratarRetornoBinario(retorno);
                }
                else
                {
                    var servicoHttp = new ServicoHttp();
                    var retorno = await servicoHttp.EnviarGetAsync(ambiente.Autorizacao, urlFull);
                    resultado.TratarRetorno(retorno);
                }
            }
            catch(Exception ex)
            {
                resultado = new RetornoImpressao
                {
                    Sucesso = false,
                    Mensagem = "Ocorreu um problema durante a impressão.",
                    MensagemOriginal = ex.Message,
                    TipoErro = ex.GetType().Name
                };
            }

            return resultado;
        }

        /// <summary>
        /// Campos is passed to TratarRetorno together with the reply text, so the parser knows
        /// which columns were requested.
        /// </summary>
        public async Task<RetornoConsulta> ConsultarAsync(AmbienteNFSe ambiente, DadosConsulta dados)
        {
            RetornoConsulta resultado;

            var urlFull = ambiente.UrlConsultar + "?" + dados.RetornarQueryString();

            RegistrarSolicitacao(nameof(ConsultarAsync), ambiente.Autorizacao, urlFull);

            try
            {

                var servicoHttp = new ServicoHttp();
                var retorno = await servicoHttp.EnviarGetAsync(ambiente.Autorizacao, urlFull);

                resultado = new RetornoConsulta();
                resultado.TratarRetorno(retorno, dados.Campos);
            }
            catch (Exception ex)
            {
                resultado = new RetornoConsulta
                {
                    Sucesso = false,
                    Mensagem = "Ocorreu um problema durante a consulta.",
                    MensagemOriginal = ex.Message,
                    TipoErro = ex.GetType().Name
                };
            }

            return resultado;
        }
    }
}
