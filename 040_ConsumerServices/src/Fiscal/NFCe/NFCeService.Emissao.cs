/*
 * Issues an NFCe and records the outcome. EmitirAsync builds the emission content and opens a
 * solicitation record before anything is sent. SolicitarEnvioAsync then turns the content into TX2
 * text and sends it either through ServicoTSNFCe or the local fiscal component; the instance flag
 * emiteNFViaComponente picks the path here, in the reply parsing and in printing. The parsed reply
 * is mapped to a SituacoesNFCe, stored through ArmazenarDadosNota and written back to the
 * solicitation. If the method fails before that write-back, a closing block saves the error text
 * on the solicitation. Imprimir prints by access key and looks the key up from a stored note when
 * none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects.Resultados;
using Consumer.Services.Fiscal.Info;
using Consumer.Services.Pedido;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using CALVONO.Common.Extensions;
using TS.Componente.Fiscal;
using MelvoLix;
using MelvoLix.NFCe;
using MelvoLix.NFe;
using Consumer.Services.Fiscal.NFCe;
using Newtonsoft.Json;

namespace Consumer.Services.Fiscal.NFCe
{
    public partial class NFCeService
    {
        /// <summary>
        /// Errors come back as a failed response instead of being thrown, so callers must check
        /// Success. On success, Model holds the raw reply text on the service path, or the
        /// component's XML as a string on the component path.
        /// </summary>
        private async Task<SingleResponse<string>> SolicitarEnvioAsync(ParametroServicoComponenteNFCe paramSrvCompoTS, ParametroServicoNeverStop paramServicoNS, ConteudoEmissao conteudo, ModelosDocumentoFiscal modelo)
        {
            SingleResponse<string> retorno = new SingleResponse<string>();
            string arquivoTx2 = "";

            // This runs outside the try, so an exception here is not turned into a response by the
            // catches below and reaches the caller. It uses the field modeloDocumentoFiscal, not
            // the modelo argument.
            var ambienteLocal = FactoryNFCe.SelecionarAmbienteLocal(paramServicoNS, modeloDocumentoFiscal);

            try
            {
                GeradorTx2 geradorTx2;
                // NFe and NFCe models get the NFe/NFCe generator; every other model falls back to
                // the SAT generator.
                if (modelo.VerificarNFeNFCe())
                {
                    geradorTx2 = new GeradorTx2NFeNFCe();
                }
                else
                {
                    geradorTx2 = new GeradorTx2Sat();
                }
                geradorTx2.Conteudo = conteudo;

                // The flag is passed so the TX2 text matches the transport chosen below.
                arquivoTx2 = geradorTx2.ConverterParaTx2(emiteNFViaComponente);

                this.Logger?.WriteInfo("Conteúdo TX2 - Início");
                this.Logger?.WriteInfo(Environment.NewLine + arquivoTx2);
                this.Logger?.WriteInfo("Conteúdo TX2 - Fim" + Environment.NewLine);

                // The service path sends the whole TX2 text as one parameter named "Arquivo".
                var listaparams = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Arquivo", arquivoTx2) };
                if (!emiteNFViaComponente)
                {
                    ServicoTSNFCe servico = new ServicoTSNFCe(Logger);

                    retorno = await servico.EnviarAsync(ambienteLocal, listaparams);

                    if (retorno?.Model != null)
                    {
                        Logger?.WriteInfo(retorno.Model);
                    }
                }
                else
                {
                    // A missing parameter object raises a plain Exception, which the last catch
                    // turns into a failed response carrying this message.
                    if (paramSrvCompoTS == null)
                        throw new Exception("O Componente Fiscal NFCe da TecnoSpeed não está instalado! Faça a instalação antes de prosseguir.");

                    var xmldoc = new XmlDocument();
                        
                    var srvCompTS = new TS.Componente.Fiscal.NFCe.ComponenteNFCe(paramSrvCompoTS, Logger);

                    var configSrvTS = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);

                    // Initialization must succeed before EmitirNFCe is called; ThrowWhenFalse
                    // throws when it fails.
                    srvCompTS.Inicializar(configSrvTS).ThrowWhenFalse();

                    var retornoTS = srvCompTS.EmitirNFCe(arquivoTx2, false);
                    // xDoc is read right after emission. Its InnerXml becomes Model, which
                    // TratamentoRetornoEnvioComponente later parses.
                    xmldoc = srvCompTS.xDoc;

                    if (retornoTS == null || !retornoTS.Success)
                        throw new ResponseException(retornoTS);

                    retorno.Model = xmldoc.InnerXml.ToString();

                    Logger?.WriteInfo(retorno.Model);
                }
            }
            catch (ResponseException ex)
            {
                this.Logger?.WriteError(ex.Message);
                // The response carried by the exception is converted, so its original error
                // messages reach the caller.
                retorno = ex.Response.ToSingleResponse<string>();
            }
            catch (System.Net.WebException ex)
            {
                this.Logger?.WriteError(ex, "Web");
                // Network failures get their own message prefix, which keeps them apart from other
                // errors in the caller's result.
                retorno = new SingleResponse<string>(ex, "Não foi possível enviar a nota: " + ex.Message);
            }
            catch (Exception erro)
            {
                this.Logger?.WriteError(erro, "General");
                return new SingleResponse<string>(erro);
            }
                   
            return retorno;
        }

        /// <summary>
        /// Adiciona um novo registro a tabela NFCE
        /// </summary>
        /// <param name="codigoNota">Identificador da nota (tabela NOTAFISCAL)</param>
        /// <param name="conteudo">Conteúdo da nota fiscal</param>
        /// <param name="retornoEnvio">Resposta do autorizador</param>
        /// <param name="situacao">Situação do resultado da emissão</param>
        private SingleResponse<NotaSalvaViewModel> ArmazenarDadosNota(long? codigoNota, ConteudoEmissao conteudo, RetornoEnvioNota retornoEnvio, SituacoesNFCe situacao)
        {
            try
            {
                // The returned access key is parsed into number, series and random code. On the
                // component path an empty key is replaced below.
                ChaveAcessoNota chave = ChaveAcessoNF.Parse(Logger, retornoEnvio.ChaveAcesso, modeloDocumentoFiscal);
                if (emiteNFViaComponente && String.IsNullOrEmpty(chave.Chave))
                {
                    // The fallback key is the CNPJ, note number and series joined as text. For
                    // example, CNPJ "C", nNF 15 and serie 2 give "C152". If BlocoC is null the
                    // CNPJ part is simply empty.
                    chave.Chave = $"{conteudo.BlocoC?.CNPJ_C02}{Convert.ToString(conteudo.nNF_B08)}{Convert.ToString(conteudo.serie_B07)}";
                    chave.Numero = conteudo.nNF_B08;
                    chave.Serie = conteudo.serie_B07;
                }

                // CodigoPedido.Value throws when the order code is null. The catch below then
                // returns a failed response instead of saving.
                var model = new NFCeModeloExtendido
                {
                    Codigo = codigoNota,
                    CodigoNFInfo = conteudo.CodigoNFInfo,
                    CodigoPedido = conteudo.CodigoPedido.Value,
                    DataHoraEmissao = conteudo.dhEmi_B09.DateTime,
                    CodigoNumericoAleatorio = chave.CodigoNumericoAleatorio,
                    Serie = chave.Serie,
                    Numero = chave.Numero,
                    ChaveAcesso = chave.Chave,
                    SituacaoNFCe = (short)situacao,
                    TipoEmissao = (short)conteudo.tpEmis_B22,
                    Subtotal = conteudo.vProd_W07,
                    Acrescimo = conteudo.vOutro_W15,
                    Desconto = conteudo.vDesc_W10,
                    Valor = conteudo.vNF_W16,
                    NumeroProtocolo = retornoEnvio.NumeroProtocolo ?? ""
                };

                // On success, response.Model is the stored note's id. EmitirAsync passes it on to
                // AtualizarEnvio.
                var response = SalvarNota(model);

                if (!response.Success)
                {
                    Logger?.WriteResponse(response);
                    return response.ToSingleResponse<NotaSalvaViewModel>();
                }

                return new SingleResponse<NotaSalvaViewModel>
                {
                    Model = new NotaSalvaViewModel()
                    {
                        Codigo = response.Model,
                        Situacao = situacao
                    }
                };
            }
            catch (Exception ex)
            {
                // The innermost exception message is used, so errors wrapped by the data layer
                // show their real cause.
                var response = new SingleResponse<NotaSalvaViewModel>(false, "Erro ao registrar evento de autorização: " + ex.GetInnerMostExceptionMessage());
                Logger?.WriteError(ex, "General");

                return response;
            }
        }

        /// <summary>
        /// Emite uma nota fiscal do tipo NFCe, a partir do conteúdo de uma nota já gerada no sistema
        /// </summary>
        /// <param name="paramSrvCompoTS">Códigofiscal de acesso ao componente da TecnoSpeed</param>
        /// <param name="paramServicoNS">Dados do NeverStop</param>
        /// <param name="paramEnvio">Parâmetros de envio</param>
        /// <param name="codNFInfo">Id do registro que possui os dados da nota a ser transmitida (NFInfo)</param>
        /// <returns>True: nota emitida com sucesso / False: algum erro ocorreu na emissão</returns>
        public async Task<SingleResponse<NotaSalvaViewModel>> EmitirAsync(ParametroServicoComponenteNFCe paramSrvCompoTS, ParametroServicoNeverStop paramServicoNS, EnvioParametroNFCe paramEnvio, long codNFInfo)
        {
            // This becomes true only after AtualizarEnvio succeeds. The cleanup block near the end
            // runs only while it is false and a solicitation exists.
            bool finalizousolicitacao = false;
            SingleResponse<string> respostaenvio = null;
            long? codsolic = null;
            string errmsg;

            SingleResponse<NotaSalvaViewModel> ret;

            #region Gera o intem de trabalho
            // A content failure returns before any solicitation is created, so there is nothing to
            // clean up.
            var conteudoResponse = srvConteudo.GerarConteudoEnvio(codNFInfo, paramEnvio);
            if (!conteudoResponse.Success)
            {
                ret = conteudoResponse.ToSingleResponse<NotaSalvaViewModel>();
                return ret;
            }
            var conteudo = conteudoResponse.Model;
            #endregion

            #region Solicitar envio
            try
            {
                // The solicitation is created before sending, so any later failure can be written
                // onto it by the cleanup block.
                var resSol = srvSolicitacao.Adicionar(AcoesNF.Enviar, conteudo);
                if (!resSol.Success)
                {
                    ret = resSol.ToSingleResponse<NotaSalvaViewModel>();
                    return ret;
                }
                codsolic = resSol.Model;

                
                #region Envia o intem de trabalho
                respostaenvio = await SolicitarEnvioAsync(paramSrvCompoTS, paramServicoNS, conteudo, paramEnvio.ModeloFiscal);
                // On the component path a failed send does not throw here. Its ErrorMessage is
                // used as the reply text further down and parsed like a normal reply.
                if(!respostaenvio.Success && !emiteNFViaComponente)
                {
                    throw new ResponseException(respostaenvio);
                }

                Logger?.WriteInfo("Retorno: " + respostaenvio.Model);
         
                SingleResponse<RetornoEnvioNota> retornoEnvio;

                if (!emiteNFViaComponente)
                {                    
                    var tratamento = new TratamentoRetornoEnvio(Logger, respostaenvio.Model);

                    // The service reply is read as tab-separated fields.
                    retornoEnvio = tratamento.TratarRetornoEnvio(SeparadoresResultado.TABULACAO);
                }
                else
                {                    
                    if (string.IsNullOrEmpty(respostaenvio?.Model))
                        respostaenvio.Model = respostaenvio.ErrorMessage;
                    
                    var tratamento = new TratamentoRetornoEnvioComponente(Logger, respostaenvio.Model);

                    retornoEnvio = tratamento.TratarRetornoEnvioComponente();
                }

                if (!retornoEnvio.Success)
                {
                    throw new ResponseException(retornoEnvio);
                }

                if (retornoEnvio.Model == null)
                    throw new ResponseException("Resposta do tratamento de envio inválida!");

                // The status code and message are mapped to a situation for the configured
                // document model. Rejection and the code checked below are handled only after
                // storing.
                var situacao = CupomFiscalHelper.VerificarAutorizacao(retornoEnvio.Model.CodigoStatus, retornoEnvio.Model.MensagemStatus, modeloDocumentoFiscal);
                if (emiteNFViaComponente)
                {
                    // On the component path printing happens only for an authorized note or status
                    // 999, and status 999 is printed as contingency.
                    if (situacao == SituacoesNFCe.Autorizada || (int)situacao == 999)
                    {
                        var resConfigNFService = new ServiceFactory(Logger, Db.Database.Connection.ConnectionString).CriarNFConfigService();
                        var nfconfigestacao = resConfigNFService.SelecionarConfigEstacao(codigoEstacao);
                        // A null station setting counts as automatic printing. Otherwise the
                        // stored value is converted to a number and then to a boolean.
                        if (Helper.ToBoolean(Helper.ToInt16(nfconfigestacao.Model.ImpressaoAutomaticaNFCe)) || nfconfigestacao.Model.ImpressaoAutomaticaNFCe == null)
                            Imprimir(paramSrvCompoTS, 0L, retornoEnvio.Model.ChaveAcesso, (int)situacao == 999);
                    }
                }

                #endregion



                #region Registra os dados da do item de trabalho e a resposta
                // The note is stored for every situation, including rejections, so the outcome is
                // recorded before the checks below throw.
                ret = ArmazenarDadosNota(null, conteudo, retornoEnvio.Model, situacao);
                if (ret.Success)
                {
                    // The solicitation receives the status, the original message and the stored
                    // note id. Once this succeeds, the cleanup block will not overwrite it, even
                    // if a rejection is thrown next.
                    var resSolAtu = srvSolicitacao.AtualizarEnvio(codsolic.Value, retornoEnvio.Model.CodigoStatus, retornoEnvio.Model.MensagemOriginal, ret.Model.Codigo);
                    if (!resSolAtu.Success)
                        throw new ResponseException(resSolAtu);
                    finalizousolicitacao = true;

                    if (ret.Model != null)
                    {
                        // Throwing after storage means the caller gets a failure while the note
                        // and solicitation already show the rejection. The component path adds the
                        // status code and message to the text.
                        if (ret.Model.Situacao == SituacoesNFCe.Rejeitada)
                        {
                            if (!emiteNFViaComponente)
                                throw new ResponseException($"Nota fiscal Rejeitada. Por favor, verifique o motivo, realize a correção e tente novamente.");
                            else
                                throw new ResponseException($"Nota fiscal Rejeitada: {retornoEnvio.Model.CodigoStatus} - {retornoEnvio.Model.MensagemStatus}. Por favor, verifique o motivo, realize a correção e tente novamente.");
                        }
                        else if ((int)ret.Model.Situacao == 8888) //Erro não tratado
                        {
                            throw new ResponseException($"Erro ao relizar a emissão da nota fiscal. Não foi possível obter o retorno da Sefaz. \n\n Erro: {retornoEnvio.Model.CodigoStatus} - {retornoEnvio.Model.MensagemStatus}. \n\n Por favor, aguarde 180 segundos e tente novamente.");
                        }
                    }
                }
                #endregion

                //Verificar se o pedido foi encerrado antes da finalização da nota (Sincronizador)
                errmsg = "indefinido";
                // The order's availability is only logged; the result does not change ret.
                var disponibilidade = srvPedido.VerificarDisponibilidadeEmissao(conteudo.CodigoPedido.Value);
                if (disponibilidade != null)
                {
                    errmsg = disponibilidade.Success ? disponibilidade.Message : disponibilidade.ErrorMessage;
                }

                Logger?.WriteInfo("Status pedido: " + errmsg);

                // Clearing errmsg on the success path prevents any stale text from being reused.
                errmsg = null;
            }
            catch (ResponseException ex)
            {
                // Failures raised on purpose keep their own response, so the caller sees the
                // original messages.
                Logger?.WriteResponse(ex.Response);
                errmsg = ex.Message;
                ret = ex.Response.ToSingleResponse<NotaSalvaViewModel>();
            }
            catch (NullReferenceException ex)
            {
                Logger?.WriteException(ex);
                // The NFInfo id goes into the message so the failed record can be found.
                errmsg = String.Format("Erro de referência nula (NFInfo:  {0})", codNFInfo);                
                ret = new SingleResponse<NotaSalvaViewModel>(ex, errmsg);
            }
            catch (InvalidProgramException ex)
            {
                Logger?.WriteException(ex);
                errmsg = String.Format("Erro de CLR (NFInfo:  {0})", codNFInfo);                
                ret = new SingleResponse<NotaSalvaViewModel>(ex, errmsg);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                errmsg = String.Format("Não foi possível emitir a nota (NFInfo:  {0})", codNFInfo);                
                ret = new SingleResponse<NotaSalvaViewModel>(ex, errmsg);
            }
            #endregion
            #region Finaliza o intem de trabalhoem caso de erro
            // The cleanup runs only when a solicitation was opened but never finalized. The raw
            // reply text, when present, is preferred over the exception message.
            if (!finalizousolicitacao && codsolic != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(respostaenvio?.Model))
                        errmsg = respostaenvio.Model;

                    var mod = new SolicitacaoParam { Mensagem = errmsg };
                    var resSolAtu = srvSolicitacao.Atualizar(codsolic.Value, mod);
                    if (!resSolAtu.Success)
                    {
                        Logger?.WriteInfo(resSolAtu.ErrorMessage);
                    }
                }
                catch (Exception exu)
                {
                    errmsg = $"Erro ao atualizar solicitação {codsolic.Value} ";
                    // Failures while updating are only logged; ret keeps the emission result.
                    Logger?.WriteError(exu, errmsg);
                }
            }
            #endregion
            // Every failure is logged once more here, whichever branch produced it.
            if (!ret.Success)
            {
                Logger?.WriteResponse(ret);
            }

            return ret;
        }

        /// <summary>
        /// Prints through srvNeverStop or through the fiscal component, following
        /// emiteNFViaComponente. codigoNota is used only when no access key is given.
        /// </summary>
        public async Task<ResultadoOperacao> Imprimir(ParametroServicoComponenteNFCe paramSrvCompoTS, long codigoNota, string chaveAcesso = "", bool contingencia = false)
        {
            ResultadoOperacao retorno = null;
            var param = new ConsultaChaveModel(){ Cnpj = config.CNPJ, ChaveAcesso = chaveAcesso };
            // Only the exact empty string triggers the lookup. A null key skips it and is sent to
            // printing as is.
            if (chaveAcesso == "")
            {
                // Looks the note up by its id; when none is found, this returns a failure without
                // trying to print.
                var nota = Pesquisar(r => r.CODIGO == codigoNota).FirstOrDefault();
                if (nota != null)
                {
                    param.ChaveAcesso = nota.CHAVEACESSO;
                }
                else
                {
                    return new ResultadoOperacao(false) 
                    {
                        Mensagem = "Não foi possível realizar a Solicitação de Impressão.",
                        InfoDados = "Info: Erro ao retornar os dados da nota!"
                    };
                }
            }

            if (!emiteNFViaComponente)
            {
                retorno = await srvNeverStop.SolicitarImpressao(param);
            }
            else
            {
                var srvCompTS = new TS.Componente.Fiscal.NFCe.ComponenteNFCe(paramSrvCompoTS, Logger);

                var configSrvTS = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);

                // The component has to initialize successfully before ImprimirNFCe can be called.
                var retornoTS = srvCompTS.Inicializar(configSrvTS);
                if (retornoTS == null || !retornoTS.Success)
                {
                    return new ResultadoOperacao(false) 
                    {
                        Mensagem = "Não foi possível realizar a Solicitação de Impressão.",
                        InfoDados = "Info: " + retornoTS.Message
                    };
                }

                var resConfigNFService = new ServiceFactory(Logger, Db.Database.Connection.ConnectionString).CriarNFConfigService();
                var nfconfigestacao = resConfigNFService.SelecionarConfigEstacao(codigoEstacao);
                // The printer name comes from the current station's configuration.
                string impressora = nfconfigestacao.Model.ImpressoraCupom;

                retorno = srvCompTS.ImprimirNFCe("", param.ChaveAcesso, impressora, contingencia);
            }

            return retorno;
        }
    }
}
