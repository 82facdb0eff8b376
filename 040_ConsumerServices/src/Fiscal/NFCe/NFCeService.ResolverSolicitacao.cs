/*
 * Settles a pending send request for fiscal notes by querying two sources for the notes it refers
 * to: a local offline service and an online service. ProcessarSolicitacaoEnvioAsync loads the
 * request and runs the local path, then the online path. It merges their results, raises the
 * attempt counter, and closes the request when any note was imported, updated or ignored, or when
 * both sources report nothing found. On the local path, notes stuck in certain states are first
 * released and then read back before being handed to TratarNota. The online path hands its notes
 * to TratarNota directly. Query filters and field lists depend on the shared modeloDocumentoFiscal
 * field.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Progress;
using Consumer.CommonObjects.Responses;
using Consumer.Core.Json;
using Consumer.Services.Infra;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using MelvoLix;
using MelvoLix.Commom;
using MelvoLix.NFCe;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Fiscal.NFCe
{
    public partial class NFCeService : ServiceContext, INotifyProgress, INotifyProgress<ProgressData>
    {

        /// <summary>
        /// Queries the local offline service for notes matching the request. Exceptions are turned
        /// into a failed response rather than rethrown. When a raw message came back, it is also
        /// recorded in the request's history.
        /// </summary>
        private async Task<SingleResponse<RetornoConsultaNF>> ConsultarSolicitacaoOfflineAsync(MelvoLix.ParametroServicoNeverStop paramServico, SolicitacaoEnvioViewModel solic)
        {
            SingleResponse<RetornoConsultaNF> response = null;
            var dadosConsulta = RetornarDadosConsultaOffline();
            try
            {
                // For NFCe the note is matched by cnf plus serie; any other model is matched by an
                // integration id, which reuses CodNF.
                if (modeloDocumentoFiscal == ModelosDocumentoFiscal.NFCe)
                {
                    dadosConsulta.Filtro.Add(new System.Collections.Generic.KeyValuePair<string, string>("cnf", solic.CodNF.ToString()));
                    dadosConsulta.Filtro.Add(new System.Collections.Generic.KeyValuePair<string, string>("serie", solic.Serie.ToString()));
                }
                else
                {
                    dadosConsulta.Filtro.Add(new System.Collections.Generic.KeyValuePair<string, string>("idIntegracao", solic.CodNF.ToString()));
                }
                response = await ConsultarNotaLocalAsync(paramServico, dadosConsulta);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<RetornoConsultaNF>(false, "Erro ao consultar solicitação offline: " + ex.GetInnerMostExceptionMessage());
            }

            // Only a response carrying the raw message gets a history entry. A failure to write
            // that history is logged but does not change the returned response.
            if (response.Model?.MensagemOriginal != null)
            {
                try
                {
                    var responseHistorico = srvSolicitacao.AdicionarHistorico(solic.Codigo, response.Model.MensagemOriginal);
                    if (!responseHistorico.Success)
                    {
                        Logger?.WriteResponse(responseHistorico);
                    }
                }
                catch (Exception ex)
                {
                    Logger?.WriteException(ex);
                }
            }
                       
            return response;
        }

        /// <summary>
        /// Online counterpart of the offline query. The field list comes from CamposNF for the
        /// current model, and the filter keys differ from the local ones.
        /// </summary>
        private async Task<SingleResponse<RetornoConsultaNF>> ConsultarSolicitacaoOnlineAsync(MelvoLix.ParametroServicoTecnoSpeed paramServico, SolicitacaoEnvioViewModel solic)
        {
            SingleResponse<RetornoConsultaNF> response = null;
            var paramConsulta = new ConsultaParametroNFCe();
            paramConsulta.Campos.AddRange(CamposNF.SelecionarCamposConsulta(modeloDocumentoFiscal));
            // For NFCe the key is codnf, not the cnf used locally. Other models filter by
            // idIntegracao and also by numerocaixa, which takes the request's Serie value.
            if (modeloDocumentoFiscal == ModelosDocumentoFiscal.NFCe)
            {
                paramConsulta.Filtros.Add(new System.Collections.Generic.KeyValuePair<string, string>("codnf", solic.CodNF.ToString()));
                paramConsulta.Filtros.Add(new System.Collections.Generic.KeyValuePair<string, string>("serie", solic.Serie.ToString()));
            }
            else
            {
                paramConsulta.Filtros.Add(new System.Collections.Generic.KeyValuePair<string, string>("idIntegracao", solic.CodNF.ToString()));
                paramConsulta.Filtros.Add(new System.Collections.Generic.KeyValuePair<string, string>("numerocaixa", solic.Serie.ToString()));
            }

            try
            {
                response = await ConsultarNotaOnlineAsync(paramServico, paramConsulta);
                Logger?.WriteResponse(response);
            }
            catch (Exception ex)
            {
                response = new SingleResponse<RetornoConsultaNF>(false, "Erro ao consultar solicitação online: " + ex.GetInnerMostExceptionMessage());
                Logger?.WriteException(ex);
            }

            // Unlike the offline path, any non-null model triggers a history entry, even one whose
            // MensagemOriginal is null.
            if (response.Model != null)
            {
                try
                {
                    var responseHistorico = srvSolicitacao.AdicionarHistorico(solic.Codigo, response.Model.MensagemOriginal);
                    if (!responseHistorico.Success)
                    {
                        Logger?.WriteResponse(responseHistorico);
                    }
                }
                catch (Exception ex)
                {
                    Logger?.WriteException(ex);
                }
            }

            return response;
        }

        /// <summary>
        /// Asks the local service to release a pending note identified by CodNF and serie. A failed
        /// service reply is thrown as ResponseException and immediately caught, so callers always
        /// get a SingleResponse back instead of an exception.
        /// </summary>
        private async Task<SingleResponse<string>> ResolverSolicitacaoNotaAsync(MelvoLix.ParametroServicoNeverStop paramServico, ResolucaoParam param)
        {
            SingleResponse<string> retorno = null; ;

            var ambienteLocal = MelvoLix.NFCe.FactoryNFCe.SelecionarAmbienteLocal(paramServico, modeloDocumentoFiscal);
            try
            {
                // The liberarpendencia entry carries an empty value. The note is identified only
                // by the cnf and serie entries.
                var parametrosEnvio = new List<System.Collections.Generic.KeyValuePair<string, string>>()
                {
                    new System.Collections.Generic.KeyValuePair<string, string>("liberarpendencia", ""),
                    new System.Collections.Generic.KeyValuePair<string, string>("cnf", param.CodNF.ToString()),
                    new System.Collections.Generic.KeyValuePair<string, string>("serie", param.Serie.ToString())
                };

                retorno = await new MelvoLix.NFCe.ServicoTSNFCe(Logger).EnviarAsync(ambienteLocal, parametrosEnvio);
                if (!retorno.Success)
                {
                    throw new ResponseException(retorno);
                }
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<string>(false, ex.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<string>(false, "Não foi possível resolver: " + ex.GetInnerMostExceptionMessage());
            }
            return retorno;
        }

        /// <summary>
        /// Local processing. Query the offline service, release NFCe notes in transitional states,
        /// re-read each note by its key, then classify it through TratarNota. The accumulated
        /// ResultadoProcessamentoNota is returned even when individual items fail.
        /// </summary>
        private async Task<SingleResponse<ResultadoProcessamentoNota>> ProcessarSolicitacaoEnvioLocalAsync(MelvoLix.ParametroServicoNeverStop paramServico, SolicitacaoEnvioViewModel solic)
        {
            SingleResponse<ResultadoProcessamentoNota> response = null;
            var resultado = new ResultadoProcessamentoNota();
            DadosNFViewModel dadosnf;
            IExecutionResponse opRes;

            var respconsulta = await ConsultarSolicitacaoOfflineAsync(paramServico, solic);
            // On a failed query, NenhumItemEncontrado is copied from the query result so the
            // caller can tell "no notes" apart from other failures. The error is converted to the
            // result type, and its model is replaced by the mostly empty resultado.
            if (!respconsulta.Success)
            {
                
                if (respconsulta.Model != null)
                    resultado.NenhumItemEncontrado = respconsulta.Model.NenhumItemEncontrado;

                response = respconsulta.ToSingleResponse<ResultadoProcessamentoNota>();
                response.Model = resultado;
                return response;
            }

            foreach (var item in respconsulta.Model.Itens)
            {
                opRes = null;
                dadosnf = item;

                // Release is attempted only for the NFCe model and only for the listed situations.
                // For example, an item in PENDENTE is released, while one with a null Situacao is
                // not. A failed release adds its error message but does not stop the item from
                // being re-read.
                if (modeloDocumentoFiscal == ModelosDocumentoFiscal.NFCe && 
                    dadosnf.Situacao != null && 
                    dadosnf.Situacao.In("PENDENTE", "EXCEPTION", "RECEBIDA", "ENVIADA", "REGISTRADA"))
                {
                    var paramres = new ResolucaoParam()
                    {
                        CodNF = dadosnf.CodNF.GetValueOrDefault(),
                        Serie = dadosnf.Serie.GetValueOrDefault()
                    };

                    var respresolver = await ResolverSolicitacaoNotaAsync(paramServico, paramres);
                    if (!respresolver.Success)
                    {
                        resultado.Mensagens.Add(respresolver.ErrorMessage);
                    }
                }

                // This blocks the thread for two seconds on every item, whether or not it was
                // released, so a query returning five items adds at least ten seconds.
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));
                // The re-read uses the key of the item from the first query. If it fails, the item
                // gets no TratarNota call and adds no message.
                var paramConsulta = new NumeroSerieNFViewModel() { Chave = dadosnf.Chave };

                var respconsultadb = await ConsultarNotaLocalPorNumeroSerieAsync(paramServico, paramConsulta);
                if (respconsultadb.Success)
                {
                    // The freshly read record replaces the query item, so its situation is derived
                    // from the state after any release.
                    dadosnf = respconsultadb.Model;
                    var situacaoxml = VerificarSituacaoNeverStop(dadosnf);
                    opRes = TratarNota(solic, resultado, dadosnf, situacaoxml, "Resolver");

                    // Message is preferred over ErrorMessage here, so a success text hides any
                    // error text on the same response.
                    resultado.Mensagens.Add(opRes.Message ?? opRes.ErrorMessage);
                }
            }

            // The returned response holds resultado without setting Success explicitly. Per-item
            // problems appear only in resultado.Mensagens.
            response = new SingleResponse<ResultadoProcessamentoNota>()
            {
                Model = resultado
            };
            Logger?.WriteResponse(response);

            return response;
        }
        /// <summary>
        /// Online processing. Each item from the online query goes straight to TratarNota using the
        /// same situation check as the local path, with no release step and no re-read.
        /// </summary>
        private async Task<SingleResponse<ResultadoProcessamentoNota>> ProcessarSolicitacaoEnvioOnlineAsync(MelvoLix.ParametroServicoTecnoSpeed paramServico, SolicitacaoEnvioViewModel solic)
        {
            var resultado = new ResultadoProcessamentoNota();
            SingleResponse<ResultadoProcessamentoNota> response;


            var respconsulta = await ConsultarSolicitacaoOnlineAsync(paramServico, solic);
            // Same failure handling as the local path: only NenhumItemEncontrado is carried over
            // into an otherwise empty result.
            if (!respconsulta.Success)
            {
                if (respconsulta.Model != null)
                    resultado.NenhumItemEncontrado = respconsulta.Model.NenhumItemEncontrado;

                response = respconsulta.ToSingleResponse<ResultadoProcessamentoNota>();
                response.Model = resultado;
                return response;
            }


            IExecutionResponse opRes;
            foreach (var dadosnf in respconsulta.Model.Itens)
            {
                opRes = null;
                var situacaoxml = VerificarSituacaoNeverStop(dadosnf);
                opRes = TratarNota(solic, resultado, dadosnf, situacaoxml, "Resolver");

                resultado.Mensagens.Add(opRes.Message ?? opRes.ErrorMessage);
            }



            response = new SingleResponse<ResultadoProcessamentoNota>()
            {
                Model = resultado
            };
            Logger?.WriteResponse(response);

            return response;
        }

        /// <summary>
        /// Entry point for one request code. It loads the request, builds the view model passed to
        /// both paths, and awaits the local then the online processing in sequence. It merges their
        /// messages and note lists, increments the attempt count, and decides whether to close the
        /// request.
        /// </summary>
        public async Task<IExecutionResponse> ProcessarSolicitacaoEnvioAsync(MelvoLix.ParametroServicoNeverStop paramServicoNS, MelvoLix.ParametroServicoTecnoSpeed paramServicoTS, long codSolicitacao)
        {
            IExecutionResponse response = null;
            var mensagens = new List<ValidationResult>();
            SOLICNFINFO solic = null;
            SolicitacaoEnvioViewModel solicenvio = null;
            var procnota = new ResultadoProcessamentoNota();
            string msg = null;
            int qtditensnaoencontrados = 0;
            bool baixarsolicitacao = false;

            try
            {
                // A failed lookup and a missing record both throw, and the catch below turns
                // either into the returned failure response.
                var respsolic = srvSolicitacao.Selecionar(codSolicitacao);
                if (!respsolic.Success)
                    throw new ResponseException(respsolic);
                else if (respsolic.Model == null)
                    throw new RuleValidationException($"Solicitação {codSolicitacao} não encontrada!");

                solic = respsolic.Model;
                // The view model takes CodNF, Serie and the order code from the request's NFINFO.
                // An exception here also ends in the same catch.
                solicenvio = new SolicitacaoEnvioViewModel()
                {
                    Codigo = solic.CODIGO,
                    CodNF = solic.NFINFO.B03_CNF,
                    Serie = solic.NFINFO.B07_SERIE,
                    CodigoPedido = solic.NFINFO.CODPEDIDO.Value,
                    CodNFInfo = (long)solic.CODNFINFO
                };

                msg = $"Solicitação: {solicenvio.Codigo}, CodNF: {solicenvio.CodNF}, Serie: {solicenvio.Serie}";
                Logger?.WriteInfo(msg);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }
            // A non-null response at this point can only come from the catch, so loading failed
            // and nothing is processed.
            if (response != null)
                return response;

            var resultadosolicitacaolocal = await this.ProcessarSolicitacaoEnvioLocalAsync(paramServicoNS, solicenvio);
            var resultadosolicitacaoonline = await this.ProcessarSolicitacaoEnvioOnlineAsync(paramServicoTS, solicenvio);

            var resultados = new List<SingleResponse<ResultadoProcessamentoNota>>()
            {
                resultadosolicitacaolocal,
                resultadosolicitacaoonline
            };

            // Merges both results. The top-level ErrorMessage is preferred over Message, which is
            // the reverse of the per-item order. Each entry in Model.Mensagens becomes a separate
            // ValidationResult.
            foreach (var resultadoprocessado in resultados)
            {
                msg = resultadoprocessado.ErrorMessage ?? resultadoprocessado.Message;
                if (!string.IsNullOrEmpty(msg))
                {
                    mensagens.Add(new ValidationResult(msg));
                }
                if (resultadoprocessado.Model != null)
                {
                    if (resultadoprocessado.Model.Mensagens != null)
                    {
                        resultadoprocessado.Model.Mensagens.ForEach(r =>
                        {
                            mensagens.Add(new ValidationResult(r));
                        });
                    }

                    // Incorporar merges each path's note lists into procnota, so the counts below
                    // span both sources.
                    procnota.NotasAtualizadas.Incorporar(resultadoprocessado.Model.NotasAtualizadas);
                    procnota.NotasIgnoradas.Incorporar(resultadoprocessado.Model.NotasIgnoradas);
                    procnota.NotasImportadas.Incorporar(resultadoprocessado.Model.NotasImportadas);
                    // NenhumItemEncontrado is only set in the failure branches of the two
                    // processing paths. It therefore counts paths whose query failed and reported
                    // no items.
                    if (resultadoprocessado.Model.NenhumItemEncontrado)
                        qtditensnaoencontrados++;
                }
            }

            // The attempt counter is raised on every run that got past loading, before the close
            // decision. A failure here is only logged, and its response is overwritten below.
            response = srvSolicitacao.IncrementarTentativas(solic.CODIGO);
            if (!response.Success)
            {
                Logger?.WriteResponse(response);
            }

            // Any note imported, updated or ignored by either path is enough to close the request.
            if (procnota.NotasImportadas.Itens.Count > 0 || procnota.NotasAtualizadas.Itens.Count > 0 || procnota.NotasIgnoradas.Itens.Count > 0)
            {
                baixarsolicitacao = true;
                msg = "Processamento de solicitações de envio";
            }
            else if (qtditensnaoencontrados == resultados.Count)
            {
                baixarsolicitacao = true;
                msg = "A solicitação não gerou notas";
            }


            if (baixarsolicitacao)
            {
                // A failure to close the request is logged, but the returned success message below
                // is built anyway. That message counts imported and updated notes only, leaving
                // out ignored ones.
                response = srvSolicitacao.Baixar(solic.CODIGO, msg);
                if (!response.Success)
                {
                    Logger?.WriteResponse(response);
                }
                response = new ExecutionResponse(true, $"A solicitação {solic.CODIGO} importou {procnota.NotasImportadas.Itens.Count} e atualizou {procnota.NotasAtualizadas.Itens.Count} notas.");
            }
            else
                response = new ExecutionResponse(false, $"A solicitação {solic.CODIGO} não importou ou atualizou notas.");


            Logger?.WriteResponse(response);

            return response;
        }

        /// <summary>
        /// Builds the offline query descriptor. The field list is split from a comma-separated
        /// constant with empty entries kept. Non-NFCe models use the SAT field list and also add a
        /// Consulta=SAT parameter.
        /// </summary>
        private MelvoLix.NFCe.DadosConsultaLocalNFCe RetornarDadosConsultaOffline()
        {
            var parambusca = new MelvoLix.NFCe.DadosConsultaLocalNFCe()
            {
                Offline = true
            };
            
            if (modeloDocumentoFiscal == ModelosDocumentoFiscal.NFCe)
            {
                parambusca.Campos = CamposNF.CamposConsultaOffline.Split(new string[] { "," }, StringSplitOptions.None).ToList();
            }
            else
            {
                parambusca.Campos = CamposNF.CamposConsultaOfflineSat.Split(new string[] { "," }, StringSplitOptions.None).ToList();
                parambusca.Parametros.Add(new System.Collections.Generic.KeyValuePair<string, string>("Consulta", "SAT"));
            }

            return parambusca;
        }

        /// <summary>
        /// Runs a local query and parses the raw text reply into RetornoConsultaNF. The same Campos
        /// list sent in the query is passed to the parser as column order, with newline as the
        /// separator. Every exception type maps to a failed response, so callers always receive a
        /// non-null response from this method.
        /// </summary>
        public async Task<SingleResponse<RetornoConsultaNF>> ConsultarNotaLocalAsync(MelvoLix.ParametroServicoNeverStop paramServico, MelvoLix.NFCe.DadosConsultaLocalNFCe dadosConsulta)
        {
            SingleResponse<RetornoConsultaNF> response = null;

            var ambienteLocal = MelvoLix.NFCe.FactoryNFCe.SelecionarAmbienteLocal(paramServico, modeloDocumentoFiscal);
            try
            {
                var respServ = await new MelvoLix.NFCe.ServicoTSNFCe(Logger).ConsultarAsync(ambienteLocal, dadosConsulta);
                // The raw reply is logged before its success is checked, so failed replies are
                // logged too.
                Logger?.WriteInfo($"Retorno: {respServ.Model}");
                if (!respServ.Success)
                {
                    throw new ResponseException(respServ);
                }

                // A parse failure is logged but still returned as is, leaving the caller to check
                // Success.
                response = new RetornoConsultaNFParser(Logger, modeloDocumentoFiscal).Parse(respServ.Model, dadosConsulta.Campos.ToArray(), "\n");
                if (!response.Success)
                {
                    Logger?.WriteResponse(response);
                }
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<RetornoConsultaNF>(false, ex.Message);
            }
            catch (System.Threading.Tasks.TaskCanceledException ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<RetornoConsultaNF>(false, "Erro na consulta da nota: " + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<RetornoConsultaNF>(false, "Erro ao consultar a nota: " + ex.GetInnerMostExceptionMessage());
            }

            return response;

        }
    }
}
