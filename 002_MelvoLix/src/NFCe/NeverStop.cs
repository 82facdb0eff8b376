using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects.Resultados;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace MelvoLix.NFCe
{
    /// <summary>
    /// Provê acesso à uma instância em execução do NeverStop
    /// </summary>
    public class NeverStop
    {
        /// <summary>
        /// Armazena o endereço do Servidor NeverStop
        /// </summary>
        private readonly string endereconeverstop;

        /// <summary>
        /// Optional: it is null when the one-argument constructor is used, and it is only passed on
        /// to ServicoHttp in ConsultarAsync and Pesquisar.
        /// </summary>
        private readonly ILogger logger;

        public NeverStop(string enderecoServidor)
        {
            endereconeverstop = enderecoServidor;
        }

        public NeverStop(string enderecoServidor, ILogger logger) : this(enderecoServidor)
        {
            this.logger = logger;
        }

        private string ObterUrlBase()
        {
            // The trailing slash matters because NeverStopUrl combines this base with a relative
            // route through Uri. Without the slash, the "ManagerAPIWeb" segment would be replaced.
            return "http://" + endereconeverstop + "/ManagerAPIWeb/";
        }

        private string ObterUrlEnvio()
        {
            return ObterUrlBase() + "nfce/envia";
        }

        /// <summary>
        /// Posts the note synchronously and returns the raw response body. Network and HTTP error
        /// statuses surface as WebException, which NeverStopUtil.EnviarAsync catches.
        /// </summary>
        public string Enviar(string conteudoNota)
        {
            var conteudoedocdemo = conteudoNota;
            // The whole note is URL-encoded before being sent as text/plain, so the body is the
            // encoded form, not the raw text.
            var conteudo = WebUtility.UrlEncode(conteudoedocdemo);
            var body = Encoding.UTF8.GetBytes(conteudo);

            var wb = WebRequest.Create(ObterUrlEnvio());
            wb.Timeout = 220000;
            wb.Method = "POST";
            wb.ContentType = "text/plain;charset=UTF-8";
            // ContentLength must equal the byte count of the encoded UTF-8 body written below, or
            // the request fails.
            wb.ContentLength = body.Length;

            // The request stream has to be written and closed before GetResponse sends the
            // request.
            var s = wb.GetRequestStream();
            s.Write(body, 0, body.Length);
            s.Close();

            var resp = wb.GetResponse();

            if (resp == null) return null;

            var streamResp = new StreamReader(resp.GetResponseStream(), Encoding.UTF8);
            var responseString = streamResp.ReadToEnd();

            return responseString;
        }

        /// <summary>
        /// Asks the server to print a note identified by CNPJ and access key. Only WebException is
        /// caught; any other exception escapes to the caller.
        /// </summary>
        public async Task<ResultadoOperacao> SolicitarImpressao(ConsultaChaveModel model)
        {
            var resultado = new ResultadoOperacao(sucesso: false);

            try
            {
                var urlBase = $"http://{endereconeverstop}/ManagerAPIWeb/nfce/imprime?";
                // Values are inserted without URL encoding, so the CNPJ and key are expected to be
                // plain digits.
                var parametros = $"cnpj={model.Cnpj}&ChaveNota={model.ChaveAcesso}";

                var wb = WebRequest.Create(urlBase + parametros);

                // Se nao informá-lo aqui, o timeout será o TIMEOUT do NEVERSTOP.WINDOWS.CONFIG (por padrão é 30 segundos) +3 de overhead para ir e voltar
                // Se for maior que o definido no NEVERSTOP.WINDOWS.CONFIG , o NEVERSTOP pode retornar um erro ao solicitar a impressão no TEF
                wb.Timeout = 200000;

                wb.Method = "GET";
                wb.ContentType = "text/plain;charset=UTF-8";

                var resp = await wb.GetResponseAsync();

                if (resp == null)
                {
                    resultado.Mensagem = "Nenhum conteúdo retornado!";
                    return resultado;
                }

                var streamResp = new StreamReader(resp.GetResponseStream());
                var responseString = await streamResp.ReadToEndAsync();

                // Success is set only after the body has been read, so a failure while reading
                // leaves Sucesso false.
                resultado.Sucesso = true;
            }
            catch (WebException webex)
            {
                // A fresh result replaces the one from the try block, so any message set earlier
                // is discarded.
                resultado = new ResultadoOperacao(false);
                resultado.Mensagem = "Não foi possível realizar a Solicitação de Impressão.";
                resultado.InfoDados = "Info: " + webex.Message;
            }

            return resultado;
        }

        /// <summary>
        /// Returns the note as rendered by the server in the given print mode, "TEXTO" by default,
        /// with URL=0 added to the query. No timeout is set, so the WebRequest default applies, and
        /// errors propagate to the caller.
        /// </summary>
        public string SolicitarConteudoNota(ConsultaChaveModel model, string modoImpressao = "TEXTO")
        {
            var urlBase = $"http://{endereconeverstop}/ManagerAPIWeb/nfce/imprime?";
            var parametros = $"cnpj={model.Cnpj}&ChaveNota={model.ChaveAcesso}&ModoImpressao={modoImpressao}&URL=0";

            var wb = WebRequest.Create(urlBase + parametros);
            wb.Method = "GET";
            wb.ContentType = "text/plain;charset=UTF-8";

            var resp = wb.GetResponse();

            if (resp == null) return null;

            var streamResp = new StreamReader(resp.GetResponseStream());
            var responseString = streamResp.ReadToEnd();

            return responseString;
        }

        /// <summary>
        /// Solicita o cancelamento de uma NFC-e
        /// </summary>
        public async Task<SingleResponse<string>> CancelarNotaAsync(CancelamentoParam param)
        {
            // Sends CNPJ, key and justification as key/value pairs in a POST to "nfce/cancela".
            // The server's reply text goes into Model unchecked. Any exception becomes a failed
            // response carrying the innermost message.
            SingleResponse<string> resultado = null;

            var url = new NeverStopUrl()
            {
                UrlBase = ObterUrlBase(),
                UrlRequisicao = "nfce/cancela"
            };

            var paramsKv = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("cnpj", param.Cnpj),
                new KeyValuePair<string, string>("chaveNota", param.Chave),
                new KeyValuePair<string, string>("Justificativa", param.Justificativa),
            };

            try
            {
                var srv = new ServicoHttp();
                var retorno = await srv.EnviarPostAsync(null, url.UrlCompleta, paramsKv.ToArray());

                resultado = new SingleResponse<string>()
                {
                    Model = retorno
                };
            }
            catch (Exception ex)
            {
                resultado = new SingleResponse<string>(false, "Não foi possível realizar o cancelamento: " + ex.GetInnerMostExceptionMessage());
            }

            return resultado;
        }

        /// <summary>
        /// Solicita a consulta de uma NFC-e
        /// </summary>
        public async Task<SingleResponse<string>> ConsultarAsync(ConsultaNotaParam param)
        {
            SingleResponse<string> resultado = null;

            // The query becomes, for example, ".../nfce/consulta?cnpj=123&Campos=X&Filtro=a=1&b=2"
            // for two filters (a=1, b=2). Filter pairs are not URL-encoded, so they appear as
            // extra query pairs after Filtro.
            var url = new NeverStopUrl()
            {
                UrlBase = ObterUrlBase(),
                UrlRequisicao = "nfce/consulta"
            };

            url.AddParametro("cnpj", param.Cnpj);
            url.AddParametro("Campos", param.Campos);

            url.AddParametroMultiplosValores("Filtro", param.Filtros);

            try
            {
                // ajuste no timeout porque estava dando timeout na consulta de NFCe no offline 
                var srv = new ServicoHttp(logger);

                // The request waits up to one minute, longer than the default used by the other
                // ServicoHttp calls here.
                var retorno =
                    await srv.EnviarGetAsync(null, url.UrlCompleta, TimeSpan.FromMinutes(1));

                // A transport-level failure is returned unchanged, with its own message.
                if (!retorno.Success) return retorno;

                // A reply succeeds only when it has content and does not contain "EXCEPTION",
                // which the server embeds in error replies. Otherwise the failure message embeds
                // the reply's text form.
                if (retorno.Model != null && !retorno.Model.Contains("EXCEPTION"))
                {
                    resultado = retorno;
                }

                if (resultado == null)
                    resultado = new SingleResponse<string>(false,
                        $"A consulta da nota retornou um valor inválido ('{retorno}').");
            }
            catch (Exception ex)
            {
                resultado = new SingleResponse<string>(false,
                    "Não foi possível consultar o status: " + ex.GetInnerMostExceptionMessage());
            }

            return resultado;
        }

        /// <summary>
        /// Metodo utilitario para acessar rota NeverStop que devolve um atributo específico
        /// Usa timeout de 0.1 segundos
        /// </summary>
        public string Get(string rota, string parametro)
        {
            try
            {
                var wb = WebRequest.Create(string.Format("http://{0}/{1}?{2}", endereconeverstop, rota, parametro));
                wb.Method = "GET";
                wb.ContentType = "text/plain;charset=UTF-8";
                wb.Timeout = 100;//retorna rápido, se estiver no ar

                var resp = wb.GetResponse();
                if (resp != null)
                {
                    var streamResp = new StreamReader(resp.GetResponseStream());
                    return streamResp.ReadToEnd();
                }
            }
            catch { }
            return null;
        }

        public DateTime GetVencimentoCertificado()
        {
            string R = Get("ManagerAPIWeb/nfce/modo", "GETVENCIMENTOCERTIFICADO");
            // Parses with the current culture. If Get returns null, for example because the server
            // is unreachable, DateTime.Parse throws ArgumentNullException.
            return DateTime.Parse(R);
        }

        /// <summary>
        /// Expects one "KEY=value" line per setting, separated by "\n". Each value is the second
        /// segment of the line split on '='.
        /// </summary>
        private NeverStopData ParseNeverStopData(string conteudo)
        {
            var data = new NeverStopData
            {
                RespostaOriginal = conteudo
            };

            // A "\r\n" reply leaves a trailing '\r' on each value because only "\n" is split on.
            var resumos = data.RespostaOriginal.Split(new[] { "\n" }, StringSplitOptions.None);

            // Every listed key must be present. If one is missing, FirstOrDefault returns null and
            // the Split throws, which Pesquisar reports as a configuration read failure.
            data.Grupo = resumos.FirstOrDefault(s => s.StartsWith("EDOC.GRUPO")).Split(new[] { '=' })[1];
            data.Usuario = resumos.FirstOrDefault(s => s.StartsWith("EDOC.LOGIN")).Split(new[] { '=' })[1];
            data.SenhaMD5 = resumos.FirstOrDefault(s => s.StartsWith("EDOC.SENHA")).Split(new[] { '=' })[1];
            data.Cnpj = resumos.FirstOrDefault(s => s.StartsWith("EDOC.CNPJ")).Split(new[] { '=' })[1];

            data.FusoHorario = resumos.FirstOrDefault(s => s.StartsWith("NEVERSTOP.FUSOHORARIO")).Split(new[] { '=' })[1];
            data.Impressora = resumos.FirstOrDefault(s => s.StartsWith("NEVERSTOP.IMPRESSAO.NOMEIMPRESSORA")).Split(new[] { '=' })[1];
            data.CscToken = resumos.FirstOrDefault(s => s.StartsWith("NEVERSTOP.IMPRESSAO.TOKEN")).Split(new[] { '=' })[1];
            data.CscIdToken = resumos.FirstOrDefault(s => s.StartsWith("NEVERSTOP.IMPRESSAO.IDTOKEN")).Split(new[] { '=' })[1];

            // Any value other than exactly "0" counts as active.
            data.SatAtivo = resumos.FirstOrDefault(s => s.StartsWith("NEVERSTOP.SAT.ATIVO")).Split(new[] { '=' })[1] != "0";
            data.CaminhoDllSat = resumos.FirstOrDefault(s => s.StartsWith("NEVERSTOP.SAT.CAMINHODLL")).Split(new[] { '=' })[1];
            data.CodigoAtivacaoSat = resumos.FirstOrDefault(s => s.StartsWith("NEVERSTOP.SAT.CODIGOATIVACAO")).Split(new[] { '=' })[1];

            data.VersaoSchema = resumos.FirstOrDefault(s => s.StartsWith("EDOC.VERSAOESQUEMA")).Split(new[] { '=' })[1];

            return data;
        }

        /// <summary>
        /// Consulta as configurações do NeverStop
        /// </summary>
        public SingleResponse<NeverStopData> Pesquisar(int msTimeOut = 1000)
        {
            SingleResponse<NeverStopData> resultado = null;

            SingleResponse<string> resp = null;

            const string errNeverstopOnline = "Não foi possível acessar o NeverStop!";

            var url = $"{ObterUrlBase()}nfce/modo?getconfig=1";

            try
            {
                var srv = new ServicoHttp(logger);

                // The async call runs on the thread pool and is waited on synchronously.
                // Exceptions thrown inside it come out of Wait wrapped in AggregateException, so
                // they reach the general catch below.
                Task.Run(
                    async () => { resp = await srv.EnviarGetAsync(null, url, TimeSpan.FromMilliseconds(msTimeOut)); })
                    .Wait();

                //ORDEM IMPORTA
                //A alteração de nomes de campos e ordem afeta as conexões existentes - se possível manter o mesmo nome e posicao
                if (resp == null) throw new ResponseException(errNeverstopOnline);

                if (!resp.Success)
                {
                    resultado = new SingleResponse<NeverStopData>(false, errNeverstopOnline);
                    return resultado;
                }

                // A successful reply that lacks a required key throws inside the parser.
                var data = ParseNeverStopData(resp.Model);

                resultado = new SingleResponse<NeverStopData>()
                {
                    Model = data
                };
            }
            catch (ResponseException ex)
            {
                resultado = ex.Response.ToSingleResponse<NeverStopData>();
            }
            catch (WebException ex)
            {
                resultado = new SingleResponse<NeverStopData>(false,
                    "Erro de conexão com o NeverStop:" + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                var msgErro = ex.GetInnerMostExceptionMessage();

                // resp is non-null here only if the request itself returned. The server-offline
                // message is used only when the innermost message is the Portuguese "connection
                // actively refused" text; every other case appends the reply's text form.
                if (resp != null && msgErro.StartsWith(
                    "Nenhuma conexão pôde ser feita porque a máquina de destino as recusou ativamente"))
                {
                    resultado = new SingleResponse<NeverStopData>(false,
                        errNeverstopOnline);
                }
                else
                {
                    resultado = new SingleResponse<NeverStopData>(false,
                        "Não foi possível obter as configurações do NeverStop:" + resp?.ToString());
                }
            }

            return resultado;
        }

        /// <summary>
        /// Atualiza as configurações do NeverStop
        /// </summary>
        private ExecutionResponse Atualizar(IEdoc edoc, string[] argumentos)
        {
            var sbArg = new StringBuilder();

            foreach (var arg in argumentos)
            {
                sbArg.Append("&" + arg);
            }

            var argumentosConcatenados = sbArg.ToString();

            return Atualizar(edoc, argumentosConcatenados);
        }

        /// <summary>
        /// Atualiza as configurações do NeverStop
        /// </summary>
        private ExecutionResponse Atualizar(IEdoc edoc, string argumentosConcatenados)
        {
            ExecutionResponse resultado = null;

            try
            {
                var urlBase = $"http://{endereconeverstop}/ManagerAPIWeb/nfce/modo?";

                string parametros;

                var sbInfoOriginais = new StringBuilder();
                sbInfoOriginais.Append("EDOC.CNPJ=" + WebUtility.UrlEncode(Helper.SelecionarDigitosNumericos(edoc.Cnpj)));
                sbInfoOriginais.Append("&EDOC.GRUPO=" + WebUtility.UrlEncode(edoc.Grupo));
                sbInfoOriginais.Append("&EDOC.LOGIN=" + WebUtility.UrlEncode(edoc.Usuario));
                sbInfoOriginais.Append("&EDOC.SENHA=" + WebUtility.UrlEncode(edoc.SenhaMD5));

                parametros = sbInfoOriginais.ToString() + argumentosConcatenados;

                var wb = WebRequest.Create(urlBase + parametros);
                wb.Method = "GET";
                wb.ContentType = "text/plain;charset=UTF-8";

                var resp = wb.GetResponse();

                if (resp != null)
                {
                    // The reply is decoded as ISO-8859-1 so the accented success text compares
                    // correctly.
                    var streamResp = new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding("ISO-8859-1"));
                    var responseString = streamResp.ReadToEnd();

                    // Only this exact text counts as success. Any other reply, including one that
                    // differs only in whitespace, leaves resultado null and falls through to the
                    // generic failure below.
                    if (responseString == "Ok, operação realizada com sucesso.")
                    {
                        resultado = new ExecutionResponse();
                    }
                }
            }
            catch (Exception ex)
            {
                resultado = new ExecutionResponse(false,
                    "Erro ao atualizar configurações do NeverStop: " + ex.GetInnerMostExceptionMessage());
            }

            if (resultado == null)
                resultado = new ExecutionResponse(false, "Não foi possível atualizar as configurações do NeverStop.");

            return resultado;
        }

        /// <summary>
        /// Writes a full NeverStopData back to "nfce/modo" with the same identity block as
        /// Atualizar plus time zone and printer. It uses the same exact-text success check, so an
        /// unexpected reply yields the generic failure.
        /// </summary>
        public ExecutionResponse SalvarDados(NeverStopData data)
        {
            ExecutionResponse resultado = null;

            try
            {
                var urlBase = $"http://{endereconeverstop}/ManagerAPIWeb/nfce/modo?";

                string parametros;

                var sbInfoOriginais = new StringBuilder();
                sbInfoOriginais.Append("EDOC.CNPJ=" + WebUtility.UrlEncode(Helper.SelecionarDigitosNumericos(data.Cnpj)));
                sbInfoOriginais.Append("&EDOC.GRUPO=" + WebUtility.UrlEncode(data.Grupo));
                sbInfoOriginais.Append("&EDOC.LOGIN=" + WebUtility.UrlEncode(data.Usuario));
                sbInfoOriginais.Append("&EDOC.SENHA=" + WebUtility.UrlEncode(data.SenhaMD5));
                sbInfoOriginais.Append("&NEVERSTOP.FUSOHORARIO=" + WebUtility.UrlEncode(data.FusoHorario));
                sbInfoOriginais.Append("&NEVERSTOP.IMPRESSAO.NOMEIMPRESSORA=" + WebUtility.UrlEncode(data.Impressora));

                // The SAT flag is written as "1" or "0", matching how ParseNeverStopData reads it
                // back.
                sbInfoOriginais.Append("&NEVERSTOP.SAT.ATIVO=" + (data.SatAtivo ? "1" : "0"));

                if (data.SatAtivo)
                {
                    // Backslashes are doubled before encoding. For example, "C:\sat\x.dll" becomes
                    // "C:\\sat\\x.dll" before UrlEncode. The SAT branch sends the DLL path,
                    // activation code and app signature. The other branch sends the CSC token and
                    // its id instead.
                    sbInfoOriginais.Append("&NEVERSTOP.SAT.CAMINHODLL=" + WebUtility.UrlEncode(data.CaminhoDllSat.Replace("\\", "\\\\")));
                    sbInfoOriginais.Append("&NEVERSTOP.SAT.CODIGOATIVACAO=" + WebUtility.UrlEncode(data.CodigoAtivacaoSat));
                    sbInfoOriginais.Append("&NEVERSTOP.SAT.SIGNAC=" + WebUtility.UrlEncode(data.AssinaturaAplicativo));
                }
                else
                {
                    sbInfoOriginais.Append("&NEVERSTOP.IMPRESSAO.TOKEN=" + WebUtility.UrlEncode(data.CscToken));
                    sbInfoOriginais.Append("&NEVERSTOP.IMPRESSAO.IDTOKEN=" + WebUtility.UrlEncode(data.CscIdToken));
                }

                parametros = sbInfoOriginais.ToString();

                var wb = WebRequest.Create(urlBase + parametros);
                wb.Method = "GET";
                wb.ContentType = "text/plain;charset=UTF-8";

                var resp = wb.GetResponse();

                if (resp != null)
                {
                    var streamResp = new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding("ISO-8859-1"));
                    var responseString = streamResp.ReadToEnd();

                    if (responseString == "Ok, operação realizada com sucesso.")
                    {
                        resultado = new ExecutionResponse();
                    }
                }
            }
            catch (Exception ex)
            {
                resultado = new ExecutionResponse(false,
                    "Erro ao atualizar configurações do NeverStop: " + ex.GetInnerMostExceptionMessage());
            }

            if (resultado == null)
                resultado = new ExecutionResponse(false, "Não foi possível atualizar as configurações do NeverStop.");

            return resultado;
        }

        /// <summary>
        /// Sets the NFC-e schema version, using the enum's text form, and always sends
        /// NEVERSTOP.ATIVARAUTOMATICAMENTE=1 with it. On success, the message is replaced with one
        /// naming the new version.
        /// </summary>
        public IExecutionResponse AtualizarConfiguracoes(IEdoc edoc, VersoesSchemaNFCe schema)
        {
            var resultado = new List<string>
            {
                "EDOC.VERSAOESQUEMA=" + schema,
                "NEVERSTOP.ATIVARAUTOMATICAMENTE=1"
            };
            //sempre ativa para atualizar

            IExecutionResponse resposta = Atualizar(edoc, resultado.ToArray());
            if (resposta.Success)
            {
                resposta.Message = $"A versão do schema foi atualizada para '{schema}' " +
                                   $"para a emissão do cupom fiscal NFCe.";
            }

            return resposta;
        }

        /// <summary>
        /// Atualiza as configurações do Neverstop no modo SAT
        /// </summary>
        /// <param name="layoutSat">Versão do layout do SAT.</param>
        public ExecutionResponse AtualizarConfiguracoesSat(IEdoc edoc, string layoutSat)
        {
            ExecutionResponse resultado = null;

            // Layout V007 maps to "ve0007" and V008 to "ve0008". Any other value, including null,
            // falls back to "ve0006".
            var schemaInformado = "ve0006";
            if (layoutSat == VersoesSat.V007)
                schemaInformado = "ve0007";
            else if (layoutSat == VersoesSat.V008)
                schemaInformado = "ve0008";

            var resultado2 = new List<string>
            {
                "NEVERSTOP.SAT.VERSAOESQUEMA=" + schemaInformado
            };

            resultado = Atualizar(edoc, resultado2.ToArray());
            if (resultado.Success)
            {
                resultado.Message = $"A versão do schema foi atualizada para '{schemaInformado}' no NeverStop.";
            }

            return resultado;
        }

        /// <summary>
        /// Returns "EXCEPTION: " plus the error when the configuration cannot be read. Otherwise it
        /// returns the raw reply of the update route, or null if there is no response. The
        /// configuration read only confirms the server answers before the five-minute update call
        /// starts.
        /// </summary>
        public string AtualizarAplicativo()
        {
            string resultado = null;

            var configsResponse = Pesquisar();
            
            //nao eh necessario verificar se esta de acordo com as configs originais (exceto CNPJ?), apenas se existe um retorno de acesso aos dados de configuracoes
            if (!configsResponse.Success)                
                return resultado = "EXCEPTION: " + configsResponse.ErrorMessage;

            var urlBase = $"http://{endereconeverstop}/ManagerAPIWeb/nfce/atualiza?";
            var parametros = $"operacao=atualiza";

            var wb = WebRequest.Create(urlBase + parametros);
            wb.Method = "GET";
            wb.ContentType = "text/plain;charset=UTF-8";
            wb.Timeout = 300000;

            // Unlike the configuration methods, nothing here catches WebException, so connection
            // or HTTP errors propagate to the caller.
            var resp = wb.GetResponse();

            if (resp != null)
            {
                var streamResp = new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding("ISO-8859-1"));
                var responseString = streamResp.ReadToEnd();
                resultado = responseString;
            }

            return resultado;
        }

        /// <summary>
        /// Consulta o status do SAT
        /// </summary>
        public async Task<SingleResponse<StatusSat>> ConsultarStatusSatAsync()
        {
            SingleResponse<StatusSat> resultado = null;

            var url = $"{ObterUrlBase()}sat/status";

            try
            {
                var srv = new ServicoHttp();
                var conteudoRetornado = await srv.EnviarGetAsync(null, url);

                resultado = StatusSat.Parse(conteudoRetornado);
            }
            catch (Exception ex)
            {
                resultado = new SingleResponse<StatusSat>(false,
                    "Não foi possível consultar o status do SAT: " + ex.GetInnerMostExceptionMessage());
            }

            return resultado;
        }
    }


    /// <summary>
    /// Contem todas as informações enviadas pelo NeverStop ao local em que está instalado
    /// </summary>
    public class NeverStopData : IEdoc
    {
        /// <summary>
        /// Contém o conteúdo original da resposta do NeverStop
        /// </summary>
        public string RespostaOriginal { get; set; }

        public string Cnpj { get; set; }

        public string Grupo { get; set; }

        public string Usuario { get; set; }

        public string SenhaMD5 { get; set; }

        public string FusoHorario { get; set; }

        public string Impressora { get; set; }

        public string CscToken { get; set; }

        public string CscIdToken { get; set; }

        public bool SatAtivo { get; set; }

        public string CaminhoDllSat { get; set; }

        public string CodigoAtivacaoSat { get; set; }

        public string AssinaturaAplicativo { get; set; }

        public string VersaoSchema { get; set; }
    }

    /// <summary>
    /// Parâmetros para consulta de uma nota pela chave
    /// </summary>
    public class ConsultaChaveModel
    {
        public string Cnpj { get; set; }

        /// <summary>
        /// Chave da nota
        /// </summary>
        public string ChaveAcesso { get; set; }
    }


    /// <summary>
    /// Classe de apoio para tratar filtros de parametros de pesquisa
    /// </summary>
    public class FiltroParam
    {
        /// <summary>
        /// Initialized to an empty list so AddParametroMultiplosValores can take it directly. An
        /// empty list adds nothing to the URL.
        /// </summary>
        public List<KeyValuePair<string, string>> Filtros { get; set; } = new List<KeyValuePair<string, string>>();
    }

    /// <summary>
    /// Parâmetros para consulta de notas
    /// </summary>
    public class ConsultaNotaParam : FiltroParam
    {
        public string Cnpj { get; set; }

        public string Campos { get; set; }
    }

    /// <summary>
    /// Filter-based parameters for the offline status query, selected by TipoConsulta.
    /// </summary>
    public class ConsultaStatusOfflineParam : FiltroParam
    {
        public TiposConsultaStatusOffline TipoConsulta { get; set; }

        //Se nao informado, retorna todos os campos
        public string Campos { get; set; }
    }

    /// <summary>
    /// Builds a request URL from a base, a relative route and an ordered list of query parameters.
    /// UrlCompleta is recomputed on every read, so parameters added later are included.
    /// </summary>
    public class NeverStopUrl
    {
        public string UrlBase { get; set; }

        public string UrlRequisicao { get; set; }

        public string UrlCompleta => FormatarUrl();

        private List<string> parametros = new List<string>();

        public NeverStopUrl()
        {
        }

        public NeverStopUrl(ParametroServicoNeverStop param) : this()
        {
            // The base is "Endereco:Porta/". Endereco must include the scheme, or the Uri
            // constructor in FormatarUrl throws.
            UrlBase = param.Endereco + ":" + param.Porta + @"/";
        }

        /// <summary>
        /// Adiciona um parametro a rota desejada.
        /// </summary>
        /// <param name="param"></param>
        public void AddParametro(string param)
        {
            parametros.Add(param);
        }

        /// <summary>
        /// Adiciona um parametro chave e valor a rota desejada.
        /// </summary>
        /// <param name="chave"></param>
        /// <param name="valor"></param>
        public void AddParametro(string chave, string valor)
        {
            var param = chave + "=" + valor;
            parametros.Add(param);
        }

        /// <summary>
        /// Adiciona um parametro a rota desejada. No parametro informado, há uma lista de valores.
        /// </summary>
        /// <param name="nome">Nome do parametro</param>
        /// <param name="valores">Valores do parametro</param>
        public void AddParametroMultiplosValores(string nome, List<KeyValuePair<string, string>> valores)
        {
            // A null or empty list adds no parameter at all, not even "nome=".
            if (valores == null || valores.Count == 0)
                return;

            var sb = new StringBuilder(nome + "=");
            
            for (int i = 0; i < valores.Count; i++)
            {
                if (i >= 1)
                    sb.Append("&");

                // Pairs are joined with "&" inside a single entry. For example, name "Filtro" with
                // a=1 and b=2 gives "Filtro=a=1&b=2".
                sb.Append(valores[i].Key + "=" + valores[i].Value);
            }

            var param = sb.ToString();
            AddParametro(param);
        }


        private string FormatarUrl()
        {
            var sb = new StringBuilder(
                new Uri(new Uri(UrlBase), UrlRequisicao)
                    .ToString()
                );

            if (parametros.Count == 0)
            {
                return sb.ToString();
            }

            sb.Append("?");

            for (int i = 0; i < parametros.Count; i++)
            {
                if (i >= 1)
                    sb.Append("&");

                sb.Append(parametros[i]);
            }

            return sb.ToString();
        }
    }

    public class NeverStopUtil
    {
        public async Task<SingleResponse<string>> EnviarAsync(string conteudo, string caminhoServidor)
        {
            // The await yields before the blocking Enviar call, so the caller gets a task back
            // before the HTTP request starts.
            await Task.Delay(1);

            // Starts as a failure with an empty message. Each catch below sets only ErrorMessage,
            // so Success stays false.
            var response = new SingleResponse<string>(false, "");

            var ns = new NeverStop(caminhoServidor);

            try
            {
                var dados = ns.Enviar(conteudo);

                // A reply that starts with "EXCEPTION" is kept in Model but flagged as a failure.
                // A null reply throws here and is reported by the general catch.
                response.Success = !dados.StartsWith("EXCEPTION");
                response.Model = dados;
            }
            catch (WebException wex)
            {
                response.ErrorMessage = "Verifique se o servidor NeverStop está em execução ou com algum problema de conectividade. \n" 
                    + wex.Message;

                return response;
            }
            catch (Exception ex)
            {
                response.ErrorMessage = ex.Message;
                return response;
            }

            return response;
        }

        public string[] ProcessarResposta(string conteudo)
        {
            return ProcessarResposta(conteudo, ",");
        }

        /// <summary>
        /// Empty pieces are dropped. For example, "OK,,Msg" split on "," gives ["OK", "Msg"].
        /// </summary>
        public string[] ProcessarResposta(string conteudo, string divisor)
        {
            return conteudo.Split(new[] { divisor }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
