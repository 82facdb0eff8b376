/*
 * Cancels, voids number ranges for, re-queries and authorizes in contingency the consumer fiscal
 * notes stored in the NFCE table. Each operation picks one of two transports through the shared
 * `emiteNFViaComponente` flag: the `srvNeverStop` service, which answers with plain text, or a
 * `ComponenteNFCe` instance built per call, which answers with XML read from its `xDoc` after the
 * request. Component calls must run `Inicializar` with the station's configuration dictionary
 * (`codigoEstacao`) before the operation. Vendor answers are reduced to protocol, status code and
 * message, then written back to the database. The note's situation is also derived from status
 * text and `modeloDocumentoFiscal`.
 */
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;
using Consumer.CommonObjects;
using MelvoLix;
using MelvoLix.NFCe;
using System.Collections.Concurrent;
using System.Xml.Schema;
using Consumer.CommonObjects.Logging;
using TS.Componente.Fiscal;
using TS.Componente.Fiscal.NFCe;
using MelvoLix.Commom;

namespace Consumer.Services.Fiscal.NFCe
{
    public partial class NFCeService : ServiceContext
    {
        /// <summary>
        /// Cancels a note that is authorized and has no cancellation protocol yet. It sends the
        /// request, parses the answer with `ProcessarRetornoCancelamento` and checks the status
        /// code against the document model. It then records the cancellation, and for Nfce
        /// re-queries the note. Failures come back as an unsuccessful response rather than an
        /// exception.
        /// </summary>
        public async Task<IExecutionResponse> CancelarAsync(ParametroServicoComponenteNFCe paramSrvCompoTS, ParametroServicoTecnoSpeed paramServico, long codigoNota, string justificativaCancelamento)
        {
            IExecutionResponse response = null;
            // Set only when the returned status code fits the current document model.
            bool cancelamentopermitido = false;
            // Stays false for Nfce, so the record is re-read from the service afterwards. It
            // becomes true only for Sat and SatHibrido when the status code is accepted.
            bool efetivarcancelamento = false;

            // Consulta nota fiscal correspondente
            var nota = await this.Db.NFCE.Where(r => r.CODIGO == codigoNota).FirstOrDefaultAsync();

            // A note that is not authorized, or that already holds a cancellation protocol, is
            // refused before any request is made.
            if (nota.SITUACAONFCE != (short)SituacoesNFCe.Autorizada || nota.PROTOCOLOCANCELAMENTO != null)
            {
                response = new ExecutionResponse(false, "O status da nota não permite cancelamento.");

                return response;
            }

            // Parâmetros do pedido de cancelamento
            CancelamentoParam param = new CancelamentoParam()
            {
                Cnpj = config.CNPJ.SelecionarDigitosNumericos(),
                Chave = nota.CHAVEACESSO,
                Protocolo = nota.NUMEROPROTOCOLO,
                Justificativa = justificativaCancelamento.Trim(),
                FusoHorario = config.FUSOHORARIO
            };

            SingleResponse<string> cancResponse = null;

            try
            {
                // On the service path, a failed call is returned as is. On the component path, a
                // failure is thrown instead and lands in the general catch below, with its message
                // prefixed.
                if (!emiteNFViaComponente)
                {
                    // Efetua cancelamento
                    cancResponse = await srvNeverStop.CancelarNotaAsync(param);

                    // Retorno de erro da cancelamento
                    if (!cancResponse.Success)
                    {
                        response = cancResponse.ToExecutionResponse();

                        return response;
                    }
                }
                else
                {
                    // The component path needs its settings object; without it the exception is
                    // caught below and reported as a failed response.
                    if (paramSrvCompoTS == null)
                        throw new Exception("O Componente Fiscal NFCe da TecnoSpeed não está instalado! Faça a instalação antes de prosseguir.");

                    XmlDocument retorno = new XmlDocument();
                    ComponenteNFCe componente = new ComponenteNFCe(paramSrvCompoTS, Logger);
                    var dicionarioParams = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);

                    // Initialization must succeed before the cancel call, and ThrowWhenFalse turns
                    // a failed initialization into an exception.
                    componente.Inicializar(dicionarioParams).ThrowWhenFalse();
                    cancResponse = componente.CancelarNFCe(param);

                    // The XML the component received is kept on the instance and read only after
                    // the call.
                    retorno = componente.xDoc;

                    if (cancResponse == null || !cancResponse.Success)
                    {
                        throw new ResponseException(cancResponse);
                    }
                }

                // Both transports converge here: the raw text or XML in Model becomes protocol,
                // status code and message.
                RetornoCancelamentoNFCe respostaProcessada = ProcessarRetornoCancelamento(cancResponse.Model);

                if (respostaProcessada.ErroEnvio)
                {
                    // The parsed answer was unusable. The raw vendor text is appended so the
                    // operator sees what came back.
                    response = new ExecutionResponse(false, $"{respostaProcessada.MensagemStatus} ({respostaProcessada.RetornoOriginal})");

                    return response;
                }

                // Each document model accepts exactly one status code: 135 for Nfce, 7000 for Sat
                // and SatHibrido. Any other model leaves `cancelamentopermitido` false and falls
                // to the refusal below.
                switch (modeloDocumentoFiscal)
                {
                    case ModelosDocumentoFiscal.Nfce:
                        cancelamentopermitido = (respostaProcessada.CodigoStatus == 135); //mesmo com protocolo, pode ser feito o cancelamento na SEFAZ
                        break;
                    case ModelosDocumentoFiscal.Sat:
                    case ModelosDocumentoFiscal.SatHibrido:
                        cancelamentopermitido = (respostaProcessada.CodigoStatus == 7000);
                        efetivarcancelamento = cancelamentopermitido;
                        break;
                }

                if (cancelamentopermitido)
                {
                    //Se chegou aqui, o cancelamentoi foi feito com sucesso, ou foi interrompido a requisição e poderá ser consultado novamente
                    EmissorCancelamentoParam parametros = new EmissorCancelamentoParam()
                    {
                        Justificativa = justificativaCancelamento,
                        Protocolo = respostaProcessada.Protocolo,
                        CodigoStatus = respostaProcessada.CodigoStatus,
                        MensagemStatus = respostaProcessada.MensagemStatus,
                        EfetivaCancelamento = efetivarcancelamento
                    };
                    // Records the cancellation with the returned protocol and status;
                    // `EfetivaCancelamento` tells the registration whether the note is final. If
                    // this fails, its response is returned without re-querying.
                    response = RegistrarCancelamento(nota.CODIGO, parametros);

                    if (!response.Success)
                    {
                        return response;
                    }

                    // Only for Nfce: the stored situation is refreshed from the service, and that
                    // query's response replaces the registration response.
                    if (!efetivarcancelamento)
                    {
                        // Consulta status atual da nota
                        response = await AtualizarSituacaoNotaAsync(paramSrvCompoTS, paramServico, nota.CODIGO);
                    }
                }
                else
                {
                    // The raw answer is included so the unexpected status code is visible in the
                    // message.
                    response = new ExecutionResponse(false, "Cancelamento da nota não permitido (" + respostaProcessada.RetornoOriginal + ")");
                }

                Logger?.WriteResponse(response);
            }
            catch (WebException ex)
            {
                // Network failures get their own prefix and log category, so they can be told
                // apart from parse or database errors.
                response = new ExecutionResponse(false, "Erro de rede ao realizar requisição de cancelamento: "
                    + ex.GetInnerMostExceptionMessage());

                Logger?.WriteError(ex, "Web");
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, "Erro ao realizar requisição de cancelamento: "
                    + ex.GetInnerMostExceptionMessage());

                Logger?.WriteError(ex, "General");
            }

            return response;
        }

        /// <summary>
        /// Converts a cancellation answer into a RetornoCancelamentoNFCe, always keeping the
        /// untouched text in `RetornoOriginal`. The format expected follows `emiteNFViaComponente`:
        /// comma-separated text from the service, XML from the component. Unusable answers are
        /// flagged through ErroEnvio instead of throwing.
        /// </summary>
        private RetornoCancelamentoNFCe ProcessarRetornoCancelamento(string conteudo)
        {
            RetornoCancelamentoNFCe retornoCancelamento = new RetornoCancelamentoNFCe() { RetornoOriginal = conteudo };

            if (!emiteNFViaComponente)
            {
                // Empty pieces are dropped, so ",,x" does not count as three fields. For
                // "123,135,Evento registrado" this yields protocol 123, status 135 and message
                // "Evento registrado". A message containing a comma is cut at that comma, since
                // only the third piece is read.
                string[] respProcessada = conteudo.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                // The word EXCEPTION anywhere in the text, in any letter case, marks the answer as
                // failed even if it has three fields.
                if (respProcessada.Length < 3 || conteudo.ToUpper().Contains("EXCEPTION"))
                {
                    retornoCancelamento.ErroEnvio = true;
                    retornoCancelamento.MensagemStatus = "Não foi possível processar o retorno do cancelamento!";

                    return retornoCancelamento;
                }

                // A non-numeric protocol or status makes Convert throw. The exception is handled
                // by the caller's general catch, not here.
                retornoCancelamento.Protocolo = Convert.ToInt64(respProcessada[0]);
                retornoCancelamento.CodigoStatus = Convert.ToInt16(respProcessada[1]);
                retornoCancelamento.MensagemStatus = respProcessada[2];
            }
            else
            {
                var documento = XDocument.Parse(conteudo);
                // Elements are matched by local name, so namespaces do not matter. If a name
                // appears more than once, the last occurrence in document order wins.
                foreach (XElement xe in documento.Descendants())
                {
                    if (xe.Name.LocalName == "nProt")
                        retornoCancelamento.Protocolo = xe.Value.ToInt64();
                    if (xe.Name.LocalName == "cStat")
                        retornoCancelamento.CodigoStatus = xe.Value.ToInt16();
                    if (xe.Name.LocalName == "xMotivo")
                        retornoCancelamento.MensagemStatus = xe.Value;
                }

                // A missing or non-positive cStat means the XML carried no usable status, and the
                // answer is treated like a send error.
                if (retornoCancelamento.CodigoStatus <= 0 || conteudo.ToUpper().Contains("EXCEPTION"))
                {
                    retornoCancelamento.ErroEnvio = true;
                    retornoCancelamento.MensagemStatus = "Não foi possível processar o retorno do cancelamento!";

                    return retornoCancelamento;
                }
            }

            return retornoCancelamento;
        }

        /// <summary>
        /// Re-reads a stored note's situation from the service or the component, by its access key,
        /// and applies it through `AtualizarSituacao`. The outcome is logged on every path except
        /// the early returns.
        /// </summary>
        public async Task<ExecutionResponse> AtualizarSituacaoNotaAsync(ParametroServicoComponenteNFCe paramSrvCompoTS, ParametroServicoTecnoSpeed paramServico, long codigoNota)
        {
            // The note must be found locally first; its access key is what the query filters on.
            var respostaselecao = SelecionarNFCe(codigoNota);

            if (!respostaselecao.Success)
            {
                return respostaselecao.ToExecutionResponse();
            }

            ExecutionResponse response;

            try
            {
                SingleResponse<string> consultaNF = null;

                if (!emiteNFViaComponente)
                {
                    // Consulta informações da nota
                    ConsultaNotaParam paramsConsulta = new ConsultaNotaParam()
                    {
                        Cnpj = paramServico.Cnpj,
                        Campos = "situacao"
                    };

                    paramsConsulta.Filtros.Add(new KeyValuePair<string, string>("chave", respostaselecao.Model.CHAVEACESSO));

                    consultaNF = await srvNeverStop.ConsultarAsync(paramsConsulta);

                    // Retorno inválido da consulta
                    if (!consultaNF.Success)
                    {
                        return consultaNF.ToExecutionResponse();
                    }
                }
                else
                {
                    // Same precondition as in cancellation; the exception becomes the "Erro ao
                    // atualizar o status da nota" response below.
                    if (paramSrvCompoTS == null)
                        throw new Exception("O Componente Fiscal NFCe da TecnoSpeed não está instalado! Faça a instalação antes de prosseguir.");

                    XmlDocument retorno = new XmlDocument();
                    ComponenteNFCe componente = new ComponenteNFCe(paramSrvCompoTS, Logger);
                    var dicionarioParams = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);

                    componente.Inicializar(dicionarioParams).ThrowWhenFalse();
                    consultaNF = componente.ConsultarNFCe(respostaselecao.Model.CHAVEACESSO);

                    retorno = componente.xDoc;

                    if (consultaNF == null || !consultaNF.Success)
                    {
                        return consultaNF.ToExecutionResponse();
                    }
                }

                // Both transports hand the raw query answer in Model to the shared update routine.
                response = AtualizarSituacao(respostaselecao.Model, consultaNF.Model);
            }
            catch (WebException ex)
            {
                response = new ExecutionResponse(false, "Erro ao realizar requisição para o servidor/sefaz: "
                    + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, "Erro ao atualizar o status da nota: " + ex.GetInnerMostExceptionMessage());
            }

            Logger?.WriteResponse(response);

            return response;
        }

        /// <summary>
        /// Asks the component to authorize a note previously issued in contingency. The returned
        /// XML is then checked and the note's situation and protocol are stored. When `chaveAcesso`
        /// is left empty, the key is read from the note with `codigoNota`. Only the component path
        /// is supported; otherwise a failure response is returned.
        /// </summary>
        public SingleResponse<string> AutorizarEmContingencia(ParametroServicoComponenteNFCe paramSrvCompoTS, long codigoNota, string chaveAcesso = "")
        {
            var response = new SingleResponse<string>();

            try
            {
                var parametros = new ConsultaChaveModel()
                {
                    Cnpj = config.CNPJ,
                    ChaveAcesso = chaveAcesso
                };

                // Only an empty string triggers the lookup; any other value passed in is used as
                // the access key directly.
                if (chaveAcesso == "")
                {
                    var list = Pesquisar(r => r.CODIGO == codigoNota);
                    var notaFiscal = list.FirstOrDefault();
                    if (notaFiscal != null)
                    {
                        parametros.ChaveAcesso = notaFiscal.CHAVEACESSO;
                    }
                    else
                    {
                        response = new SingleResponse<string>(false, "Não foi possível realizar a autorização da NFCe em contingência. Nota não encontrada!");

                        return response;
                    }
                }

                if (emiteNFViaComponente)
                {
                    XmlDocument retorno = new XmlDocument();
                    ComponenteNFCe componente = new ComponenteNFCe(paramSrvCompoTS, Logger);
                    var dicionarioParams = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);

                    componente.Inicializar(dicionarioParams).ThrowWhenFalse();
                     
                    // The first argument is passed as an empty string; only the access key
                    // identifies the note.
                    var retornoTscFsICmp = componente.AutorizarEmContingencia("", parametros.ChaveAcesso);
                    retorno = componente.xDoc;

                    if (retornoTscFsICmp == null || !retornoTscFsICmp.Success)
                    {
                        throw new ResponseException(retornoTscFsICmp);
                    }

                    // The response Model carries the raw returned XML, not the parsed status.
                    response.Model = retorno.InnerXml.ToString();
                    response.Message = retornoTscFsICmp.Message;
                    response.ErrorMessage = retornoTscFsICmp.ErrorMessage;

                    Logger?.WriteInfo(response.Model);

                    // The XML is reduced to a status code and message. A failed or empty result is
                    // turned into a ResponseException so the catch below converts it.
                    var tratamentoRetorno = new TratamentoRetornoEnvioComponente(Logger, response.Model);
                    var resultTratamentoRetorno = tratamentoRetorno.TratarRetornoEnvioComponente();


                    if (!resultTratamentoRetorno.Success)
                    {
                        throw new ResponseException(resultTratamentoRetorno);
                    }
                    if (resultTratamentoRetorno.Model == null)
                    {
                        throw new ResponseException("Resposta do tratamento de envio de contingência inválida!");
                    }

                    // The code and message are mapped to a situation for the current document
                    // model. NaoEnviada is treated as a rejection and nothing is saved.
                    SituacoesNFCe situacaoExaminada = CupomFiscalHelper.VerificarAutorizacao(resultTratamentoRetorno.Model.CodigoStatus, resultTratamentoRetorno.Model.MensagemStatus, modeloDocumentoFiscal);

                    if (situacaoExaminada == SituacoesNFCe.NaoEnviada)
                    {
                        throw new ResponseException(string.Format("Nota fiscal em contingência rejeitada: {0} - {1}. . Por favor, verifique o motivo, realize a correção e tente novamente.", resultTratamentoRetorno.Model.CodigoStatus, resultTratamentoRetorno.Model.MensagemStatus));
                    }

                    // Persists the examined situation and protocol. When saving fails after an
                    // authorization, the message says the note was authorized, since the remote
                    // side already accepted it.
                    var resultAtualizarDados = AtualizarDadosNota(codigoNota, resultTratamentoRetorno.Model, situacaoExaminada);
                    if (resultAtualizarDados.Model == null || !(resultAtualizarDados.Success))
                    {
                        if (situacaoExaminada == SituacoesNFCe.Autorizada)
                            throw new ResponseException("Nota fiscal autorizada, porém não foi possível atualizar o status da nota.");

                        throw new ResponseException("Não foi possível atualizar o status da nota.");
                    }
                }
                else
                {
                    // The service path has no contingency authorization here, so it ends with a
                    // failure response.
                    throw new ResponseException("Não foi possível realizar a autorização da NFCe em contingência, pois não está usando o componente.");
                }
            }
            catch (ResponseException rex)
            {
                Logger?.WriteError(rex.Message);
                response = rex.Response.ToSingleResponse<string>();
            }
            catch (WebException ex)
            {
                Logger?.WriteError(ex, "Web");
                response = new SingleResponse<string>(ex, "Não foi possível realizar a autorização da NFCe em contingência.: " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                response = new SingleResponse<string>(ex);
            }

            return response;
        }

        /// <summary>
        /// Writes the situation and protocol from a send answer onto one NFCE row and saves at
        /// once. It returns the note code and situation as a view model. Any exception becomes an
        /// unsuccessful response and is logged.
        /// </summary>
        private SingleResponse<NotaSalvaViewModel> AtualizarDadosNota(long? codigoNota, RetornoEnvioNota retornoEnvio, SituacoesNFCe situacao)
        {
            SingleResponse<NotaSalvaViewModel> response;

            try
            {
                var notaNFCE = this.Db.NFCE.Where(r => r.CODIGO == codigoNota).FirstOrDefault();

                notaNFCE.SITUACAONFCE = (short)situacao;
                // A missing answer or protocol stores an empty string rather than null.
                notaNFCE.NUMEROPROTOCOLO = retornoEnvio?.NumeroProtocolo ?? "";

                // Marking the entry Modified makes SaveChanges write the row's columns.
                this.Db.Entry(notaNFCE).State = EntityState.Modified;
                this.Db.SaveChanges();

                response = new SingleResponse<NotaSalvaViewModel>()
                {
                    Model = new NotaSalvaViewModel()
                    {
                        Codigo = codigoNota.Value,
                        Situacao = situacao
                    }
                };
            }
            catch (Exception ex)
            {
                response = new SingleResponse<NotaSalvaViewModel>(false, "Erro ao alterar status da nota fiscal em contingência: " + ex.GetInnerMostExceptionMessage());

                Logger?.WriteError(ex, "General");
            }

            return response;
        }

        /// <summary>
        /// Voids a range of note numbers through the component and returns the protocol as Model.
        /// Every failure, including a status other than 102, comes back as an unsuccessful
        /// response. The service path is not supported.
        /// </summary>
        public SingleResponse<string> InutilizarNotas(ParametroServicoComponenteNFCe paramSrvCompoTS, ParametrosInutilizacaoNF paramInut)
        {
            SingleResponse<string> retornoTSCFsICmp = new SingleResponse<string>();
            try
            {
                if (emiteNFViaComponente)
                {
                    XmlDocument retorno = new XmlDocument();
                    ComponenteNFCe componente = new ComponenteNFCe(paramSrvCompoTS, Logger);
                    var dicionarioParams = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);

                    componente.Inicializar(dicionarioParams).ThrowWhenFalse();

                    var retInut = componente.InutilizarNF(paramInut);
                    retorno = componente.xDoc;

                    if (retInut == null || !retInut.Success)
                    {
                        throw new ResponseException(retInut);
                    }

                    // The raw XML is set as Model only so it can be logged; Model is replaced by
                    // the protocol further down.
                    retornoTSCFsICmp.Model = retorno.InnerXml.ToString();

                    Logger?.WriteInfo(retornoTSCFsICmp.Model);

                    //nProt + "," + cStat + "," + xMotivo
                    string[] respProcessada = new string[3] { "", "", "" };

                    var documento = XDocument.Parse(retorno.InnerXml.ToString());
                    foreach (XElement xe in documento.Descendants())
                    {
                        if (xe.Name.LocalName == "nProt")
                            respProcessada[0] = xe.Value;
                        if (xe.Name.LocalName == "cStat")
                            respProcessada[1] = xe.Value;
                        if (xe.Name.LocalName == "xMotivo")
                            respProcessada[2] = xe.Value;
                    }

                    // 102 is the only status accepted. Any other code produces a rejection message
                    // with the code and reason.
                    if (!Convert.ToInt16(respProcessada[1]).In(102))
                        throw new ResponseException(
                            "Rejeição: '" + respProcessada[1] + " - " + respProcessada[2] + "'");

                    // Compared in upper case, so an xMotivo of "exception" in any letter case is
                    // rejected, with the full XML in the message.
                    if (respProcessada[2].ToUpper() == "EXCEPTION")
                        throw new ResponseException(
                            "Retorno com exceção: '" + retorno.InnerXml.ToString() + "'");

                    // A new response is built, so only the message and protocol survive; the raw
                    // XML set earlier is dropped.
                    retornoTSCFsICmp = new SingleResponse<string>()
                    {
                        Message = retInut.Message + ": " + retInut.Model,
                        Model = respProcessada[0].ToString()
                    };
                }
                else
                {
                    throw new ResponseException("Não foi possível realizar a inutilização das NFCes, pois não está usando o componente.");
                }
            }
            catch (ResponseException rex)
            {
                Logger?.WriteError(rex.Message);
                retornoTSCFsICmp = rex.Response.ToSingleResponse<string>();
            }
            catch (WebException ex)
            {
                Logger?.WriteError(ex, "Web");
                retornoTSCFsICmp = new SingleResponse<string>(ex, "Não foi possível realizar a inutilização das NFCes.: " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                retornoTSCFsICmp = new SingleResponse<string>(ex);
            }
            return retornoTSCFsICmp;
        }

        /// <summary>
        /// Maps status text to a SituacoesNFCe. Anything unmatched, including empty input, defaults
        /// to Autorizada.
        /// </summary>
        private SituacoesNFCe VerificarSituacao(string situacao, string situacaoEdoc, string modoEntrada)
        {
            SituacoesNFCe status = SituacoesNFCe.Autorizada;
            // For Nfce the eDoc situation is checked before the general situation, so an eDoc
            // value of CANCELADA wins even if `situacao` says AUTORIZADA.
            if (modeloDocumentoFiscal == ModelosDocumentoFiscal.Nfce)
            {
                /*Verificar se a situação eDoc está vazia
                => ou está vazia, ou não foi atualizado ainda a tabela edoc para fazer esta verificação
                '*/
                if (string.IsNullOrEmpty(situacaoEdoc) && situacao == "AUTORIZADA")
                {
                    status = SituacoesNFCe.Autorizada;
                }
                else if (situacaoEdoc == "AUTORIZADA")
                {
                    status = SituacoesNFCe.Autorizada;
                }
                else if (situacaoEdoc == "CANCELADA")
                {
                    status = SituacoesNFCe.Cancelada;
                }
                else if (modoEntrada == ModosEntradaNeverStop.ContingenciaOffLine && situacao == "AUTORIZADA")
                {
                    status = SituacoesNFCe.EmitidaContingencia;
                }
                else if (situacao == "REJEITADA" || situacaoEdoc == "REJEITADA")
                {
                    status = SituacoesNFCe.NaoEnviada;
                }
                else if (situacao == "INUTILIZADA" || situacaoEdoc == "INUTILIZADA")
                {
                    status = SituacoesNFCe.Inutilizada;
                }
            }
            else
            {
                // Other document models ignore the eDoc situation and entry mode. For them
                // REGISTRADA means issued in contingency.
                if (situacao == "AUTORIZADA")
                {
                    status = SituacoesNFCe.Autorizada;
                }
                else if (situacao == "REGISTRADA")
                {
                    status = SituacoesNFCe.EmitidaContingencia;
                }
                else if (situacao == "CANCELADA")
                {
                    status = SituacoesNFCe.Cancelada;
                }
                else if (situacao == "REJEITADA")
                {
                    status = SituacoesNFCe.NaoEnviada;
                }
            }

            return status;
        }

        /// <summary>
        /// Null fields are turned into empty strings before mapping. An empty eDoc is then handled
        /// by the IsNullOrEmpty test, and the string comparisons never see null.
        /// </summary>
        private SituacoesNFCe VerificarSituacaoNeverStop(DadosNFViewModel dadosNF)
        {
            return VerificarSituacao(dadosNF.Situacao ?? "", dadosNF.SituacaoEdoc ?? "", dadosNF.ModoEntrada ?? "");
        }
    }
}
