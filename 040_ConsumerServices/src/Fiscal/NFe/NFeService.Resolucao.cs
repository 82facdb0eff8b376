/*
 * Reconciles locally stored notes with the state reported by the remote NFe service.
 * ResolverSolicitacoesAsync loads pending emission requests through srvSolicitacao. For each
 * request, ResolverSolicitacaoAsync queries the service by code and series via
 * ConsultarSolicitacaoAsync, inserts or updates the matching NFE rows, and closes the request when
 * a row was saved; the per-request tallies are merged into one summary.
 * AtualizarSituacaoNotaViaComponenteAsync instead asks the local ComponenteNFe for a note's status
 * by access key. It hands the XML to AtualizarSituacao, which persists a changed situation through
 * RegistrarAtualizacao; that method also refreshes the linked order's emission state.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Db.Firebird;
using Consumer.Services.Fiscal.Info;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using TS.Componente.Fiscal;
using TS.Componente.Fiscal.NFe;
using MelvoLix;
using MelvoLix.Commom;
using MelvoLix.NFe;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO;

namespace Consumer.Services.Fiscal.NFe
{
    public partial class NFeService
    {

        /// <summary>
        /// Always returns a response object. An exception from the query becomes a failed response
        /// carrying only a message, and the history step below runs only when the query produced a
        /// Model.
        /// </summary>
        private async Task<SingleResponse<RetornoConsultaNF>> ConsultarSolicitacaoAsync(ParametroServicoTecnoSpeed paramServico, SolicitacaoEnvioViewModel solic)
        {
            SingleResponse<RetornoConsultaNF> response = null;
            ConsultaParametroNFe param = null;

            // The requested fields come from the comma-separated CamposNF.CamposConsultaNFe list.
            // Because StringSplitOptions.None is used, empty entries between commas are kept as
            // empty field names.
            param = new ConsultaParametroNFe
            {
                Campos =
                        CamposNF.CamposConsultaNFe
                    .Split(new[] { "," }, StringSplitOptions.None).ToList(),
            };

            // The query is filtered by the request's codnf and serie values, both sent as text.
            param.Filtros.Add(new KeyValuePair<string, string>("codnf", solic.CodNF.ToString()));
            param.Filtros.Add(new KeyValuePair<string, string>("serie", solic.Serie.ToString()));
            try
            {
                response = await ConsultarAsync(paramServico, param);
            }
            catch (Exception ex)
            {
                response = new SingleResponse<RetornoConsultaNF>(false, "Erro ao consultar solicitação: " + ex.GetInnerMostExceptionMessage());
                Logger?.WriteError(ex, "General");
            }


            // The raw service message is appended to the request history whenever a Model came
            // back, even if the query reported failure. Failing to write that history is only
            // logged and never changes the returned response.
            if (response.Model != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(response.Model.MensagemOriginal))
                    {
                        IExecutionResponse respostaClosureSolic
                            = srvSolicitacao.AdicionarHistorico(solic.Codigo, response.Model.MensagemOriginal);
                        if (!respostaClosureSolic.Success)
                            Logger?.WriteResponse(respostaClosureSolic);
                    }
                }
                catch (Exception ex)
                {
                    Logger?.WriteError(ex, "General");
                }
            }

            return response;
        }

        /// <summary>
        /// The result depends on how many items could be saved. It fails when the query fails or
        /// when nothing was imported or updated. The request is closed (Baixar) in the no-item case
        /// and whenever at least one note was saved.
        /// </summary>
        private async Task<SingleResponse<ResultadoProcessamentoNota>> ResolverSolicitacaoAsync(ParametroServicoTecnoSpeed paramServico, SolicitacaoEnvioViewModel solic)
        {
            SingleResponse<ResultadoProcessamentoNota> resultado = null;

            ResultadoProcessamentoNota procnota = new ResultadoProcessamentoNota();
            IExecutionResponse resprocsolic = null;
            SingleResponse<RetornoConsultaNF> consultasolic = null;
            SingleResponse<long> respostasalva = null;
            NFE nota = null;
            SituacoesNFCe situacao;
            string exceptionMessage = null;
            var registro = AcoesNF.EmitirNota.GetDescription();

            try
            {
                consultasolic = await ConsultarSolicitacaoAsync(paramServico, solic);
                if (!consultasolic.Success)
                {
                    // When the query reports that nothing matched, the request is closed with the
                    // text "Nenhum item encontrado". The query's failure is still returned,
                    // converted to this result type.
                    if (consultasolic.Model?.NenhumItemEncontrado??false)
                    {
                        resprocsolic = this.srvSolicitacao.Baixar(solic.Codigo, "Nenhum item encontrado");
                        if (!resprocsolic.Success)
                            Logger?.WriteResponse(resprocsolic);
                    }
                    resultado = consultasolic.ToSingleResponse<ResultadoProcessamentoNota>();
                    return resultado;
                }

                foreach (DadosNFViewModel consultaitem in consultasolic.Model.Itens)
                {
                    // An item without CodStat is treated as Rejeitada. Otherwise its status code
                    // is mapped to a situation using the NFe model.
                    situacao = SituacoesNFCe.Rejeitada;
                    if (consultaitem.CodStat != null)
                    {
                        situacao = CupomFiscalHelper
                            .VerificarAutorizacao(
                                consultaitem.CodStat.ToInt16(),
                                "", ModelosDocumentoFiscal.NFe);
                    }
                    // A local note is matched on series and number only. A match is updated in
                    // place; no match inserts a new row linked to the request's order, NFInfo and
                    // this station.
                    nota = Db.NFE.Where(r => r.SERIE == consultaitem.Serie && r.NUMERO == consultaitem.NumNF).FirstOrDefault();
                    if(nota == null)
                    {
                        // inserir
                        nota = new NFE
                        {
                            CHAVEACESSO = consultaitem.Chave,
                            DATAHORAEMISSAO = consultaitem.DataEmissao.GetValueOrDefault(),
                            CODIGOSITUACAO = (short)situacao,
                            SERIE = (short)consultaitem.Serie.GetValueOrDefault(),
                            NUMERO = consultaitem.NumNF.GetValueOrDefault(),
                            VALOR = consultaitem.ValorTotal.GetValueOrDefault(),
                            CODIGOTIPODOCUMENTO = 2,
                            NUMERODOCUMENTODESTINATARIO = consultaitem.DocumentoDestinatario ?? "",
                            CODIGOPEDIDO = solic.CodigoPedido,
                            CODNFINFO = solic.CodNFInfo,
                            CODIGOESTACAO = codigoEstacao,

                        };
                        // SalvarNota also refreshes the linked order's emission state. A failed
                        // save is logged, the item is left out of the counts, and the loop
                        // continues with the next item.
                        respostasalva = SalvarNota(nota, novo: true);
                        if (respostasalva.Success)
                        {
                            procnota.NotasImportadas.Adicionar(solic.CodNF, nota.SERIE, nota.NUMERO);
                        }
                        else
                            Logger?.WriteResponse(respostasalva, "Erro ao salvar nota");
                    }
                    else
                    {
                        // atualizar
                        nota.CHAVEACESSO = consultaitem.Chave;
                        // On update only the access key, emission time, situation and value are
                        // overwritten. Series, number, order and station keep their stored values.
                        nota.DATAHORAEMISSAO = consultaitem.DataEmissao.GetValueOrDefault();
                        nota.CODIGOSITUACAO = (short)situacao;
                        nota.VALOR = consultaitem.ValorTotal.GetValueOrDefault();
                        respostasalva = SalvarNota(nota, novo: false);
                        if (respostasalva.Success)
                        {
                            procnota.NotasAtualizadas.Adicionar(solic.CodNF, nota.SERIE, nota.NUMERO);
                        }
                        else
                            Logger?.WriteResponse(respostasalva, "Erro ao salvar nota");
                    }

                }

                // Verifica nota que foi importada/atualizada, caso sim, baixar a solicitação.
                string msgprocsolic;
                // Example: two items, one inserted and one updated, give "importou 1 e atualizou
                // 1" and a successful result. Zero of both gives a failed result, and the request
                // is left open because Baixar is not called in that branch.
                if (procnota.NotasImportadas.Itens.Count > 0 || procnota.NotasAtualizadas.Itens.Count > 0)
                {
                    msgprocsolic = $"A solicitação {solic.Codigo} importou {procnota.NotasImportadas.Itens.Count} e atualizou {procnota.NotasAtualizadas.Itens.Count} notas.";
                    // The Baixar response is not inspected here; the returned result depends only
                    // on the counts.
                    resprocsolic = this.srvSolicitacao.Baixar(solic.Codigo, msgprocsolic);
                    resultado = new SingleResponse<ResultadoProcessamentoNota>(procnota)
                    {
                        Message = msgprocsolic
                    };
                }
                else
                {
                    msgprocsolic = $"A solicitação {solic.Codigo} não importou ou atualizou notas.";
                    resultado = new SingleResponse<ResultadoProcessamentoNota>(false, msgprocsolic);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the loop, including one from a save, abandons the remaining
                // items. The call then returns a failed response, and notes already saved stay
                // saved.
                exceptionMessage = "Erro ao obter nota: " + ex.GetInnerMostExceptionMessage();
                Logger?.WriteError(ex, "General");
                resultado = new SingleResponse<ResultadoProcessamentoNota>(false, exceptionMessage);
            }


            return resultado;
        }

        /// <summary>
        /// Processa as solicitações de resolução de um pedido/nota NFCe emitida anteriormente.
        /// </summary>
        /// <param name="paramServico"></param>
        /// <param name="filtro"></param>
        /// <returns></returns>
        public async Task<ExecutionResponse> ResolverSolicitacoesAsync(
                ParametroServicoTecnoSpeed paramServico, IFiltroSolicitacao filtro)
        {
            // Each request is resolved on its own. A failed resolution is skipped without aborting
            // the loop, and only successful results add their imported, updated and ignored notes
            // to the totals.
            ExecutionResponse resultado = null;
            SingleResponse<ResultadoProcessamentoNota> respostaprocsolic = null;
            ResultadoProcessamentoNota procnota = new ResultadoProcessamentoNota();

            // Processa solicitações de emissão
            var regstrosolic = await this.srvSolicitacao.PesquisarAsync(filtro, AcoesNF.EmitirNota, true);
            // If the request search fails, its response is returned as is and no request is
            // processed.
            if (!regstrosolic.Success)
            {
                resultado = regstrosolic.ToExecutionResponse();
                return resultado;
            }

            // Each SOLICNFINFO is used through its NFINFO, whose code, series and order identify
            // the notes to look for.
            foreach (SOLICNFINFO regsitem in regstrosolic.Model)
            {
                // Monta dados do solicitação
                SolicitacaoEnvioViewModel solicitacao = new SolicitacaoEnvioViewModel
                {
                    Codigo = regsitem.CODIGO,
                    CodNF = regsitem.NFINFO.B03_CNF,
                    Serie = regsitem.NFINFO.B07_SERIE,
                    CodigoPedido = regsitem.NFINFO.CODPEDIDO,
                    CodNFInfo = regsitem.CODNFINFO
                };

                respostaprocsolic = await ResolverSolicitacaoAsync(paramServico, solicitacao);
                if (respostaprocsolic.Success && respostaprocsolic.Model != null)
                {
                    procnota.NotasAtualizadas.Incorporar(respostaprocsolic.Model.NotasAtualizadas);
                    procnota.NotasIgnoradas.Incorporar(respostaprocsolic.Model.NotasIgnoradas);
                    procnota.NotasImportadas.Incorporar(respostaprocsolic.Model.NotasImportadas);
                }
            }
            string descricaoInicial = "";
            // The summary starts with a line naming the request or order code, chosen by the
            // filter's runtime type. Other filter types add no prefix line.
            if(filtro is FiltroSolicitacaoNFInfo fSolicNFInfo)
            {
                descricaoInicial = $"Solicitação: {fSolicNFInfo.CodNFInfo}.";
            }
            else if(filtro is FiltroSolicitacaoPedido fSolicPedido)
            {
                descricaoInicial = $"Pedido: {fSolicPedido.CodPedido}.";
            }
            if (descricaoInicial != "")
                descricaoInicial = descricaoInicial + Environment.NewLine;
            // Example: an order filter with code 15, 2 imports and 0 updates gives three lines:
            // "Pedido: 15.", then "Notas - importadas: 2, atualizadas: 0.", then the request to
            // refresh emission status. Success is true.
            if (procnota.NotasImportadas.Itens.Count > 0 || procnota.NotasAtualizadas.Itens.Count > 0)
            {
                descricaoInicial = descricaoInicial + $"Notas - importadas: {procnota.NotasImportadas.Itens.Count}, atualizadas: {procnota.NotasAtualizadas.Itens.Count}.";
                descricaoInicial = descricaoInicial + Environment.NewLine;
                descricaoInicial = descricaoInicial + $"Por favor, atualize o status de emissão das notas.";
                resultado = new ExecutionResponse(true, $"{descricaoInicial}");
            }
            else
            {
                // With nothing imported or updated, the same prefix is followed by a fixed message
                // and the response is unsuccessful, even when every request ran without error.
                descricaoInicial = descricaoInicial + $"Nenhuma nota foi importada ou atualizada.";
                resultado = new ExecutionResponse(false, $"{descricaoInicial}");
            }
            return resultado;
        }

        /// <summary>
        /// Requires the component parameters; a null value becomes an exception that is reported as
        /// a failed response. The component is initialized with this station's configuration before
        /// the note is queried by its access key. A WebException gets a request-specific message,
        /// and every outcome is logged before returning.
        /// </summary>
        public ExecutionResponse AtualizarSituacaoNotaViaComponenteAsync(ParametroServicoComponenteNFe paramSrvCompoTS, ParametroServicoTecnoSpeed paramServico, NFE nota)
        {
            ExecutionResponse resultado;
            try
            {
                SingleResponse<string> respcomponente = null;

                if (paramSrvCompoTS == null)
                    throw new Exception("O Componente Fiscal NFe da TecnoSpeed não está instalado! Faça a instalação antes de prosseguir.");

                XmlDocument xmlResult = new XmlDocument();
                ComponenteNFe componenteNFe = new ComponenteNFe(paramSrvCompoTS, Logger);
                var ret = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);
                componenteNFe.Inicializar(ret).ThrowWhenFalse();
                respcomponente = componenteNFe.ConsultarNFe(nota.CHAVEACESSO);
                xmlResult = componenteNFe.xDoc;
                // An unsuccessful component reply is returned without touching the note.
                if (respcomponente == null || !respcomponente.Success)
                {
                    resultado = respcomponente.ToExecutionResponse();
                    return resultado;
                }

                // Atualiza a situação da nota, caso seja alterada no Sefaz.
                resultado = AtualizarSituacao(nota, respcomponente.Model);
            }
            catch (WebException webEx)
            {
                resultado = new ExecutionResponse(false, "Erro ao realizar requisição para o servidor/sefaz: " + webEx.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                resultado = new ExecutionResponse(false, "Erro ao atualizar o status da nota: " + ex.GetInnerMostExceptionMessage());
            }
            Logger?.WriteResponse(resultado);
            return resultado;
        }
        /// <summary>
        /// statusConsulta must be XML. Every element's local name is mapped to its text, and a
        /// later element with the same name overwrites an earlier one. Both cStat and xMotivo must
        /// be present, otherwise the dictionary lookup throws and the catch reports a failed
        /// update.
        /// </summary>
        public ExecutionResponse AtualizarSituacao(NFE nota, string statusConsulta)
        {
            ExecutionResponse response;

            try
            {
                Dictionary<string, string> resultvalores = new Dictionary<string, string>();
                foreach (XElement gchInfoTag in XDocument.Parse(statusConsulta).Descendants())
                {
                    resultvalores[gchInfoTag.Name.LocalName] = gchInfoTag.Value;
                }

                var statusno = MelvoLix.CupomFiscalHelper.RetornarSituacaoNF(resultvalores["cStat"], resultvalores["xMotivo"]);

                // An unrecognised status stops here with a failure. An unchanged situation is also
                // reported as a failure, so nothing is written.
                SituacoesNFCe? situacao = CupomFiscalHelper.VerificarSituacao(statusno);
                if (situacao == null)
                {
                    response = new ExecutionResponse(false, $"Situação {statusno} não identificada.");
                    return response;
                }
                else if (nota.CODIGOSITUACAO == (int)situacao)
                {
                    response = new ExecutionResponse(
                        false, $"Situação atual do cupom fiscal é a mesma da operação solicitada ({situacao}).");
                    return response;
                }
                // Only a recognised situation that differs from the stored code reaches the
                // database.
                response = RegistrarAtualizacao(nota.CODIGO, situacao.Value);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, "Erro ao atualizar: " + ex.GetInnerMostExceptionMessage());
            }

            Logger?.WriteResponse(response);
            return response;
        }


        /// <summary>
        /// Looks the note up again by code, sets the new situation, marks the row Modified and
        /// saves the context. If the note belongs to an order, that order's emission state is
        /// refreshed afterwards, and a failure there is only logged. The success message names the
        /// note number and the situation's enum name.
        /// </summary>
        public ExecutionResponse RegistrarAtualizacao(long codigoNFe, SituacoesNFCe situacao)
        {
            ExecutionResponse response;

            // A missing note or a lookup error is passed back as a failed response before anything
            // is changed.
            var respostanfe = SelecionarNFe(codigoNFe);
            if (!respostanfe.Success)
            {
                response = respostanfe.ToExecutionResponse();
                return response;
            }

            try
            {
                var item = respostanfe.Model;
                item.CODIGOSITUACAO = (short)situacao;
                Db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                Db.SaveChanges();
                response = new ExecutionResponse
                {
                    Message = $"Situação da nota fiscal {item.NUMERO} atualizada para {situacao.ToString()}.",
                };
                if (item.CODIGOPEDIDO.HasValue)
                {
                    var respostaSituacao = srvPedido.AtualizarSituacaoEmissaoNotaPedido(item.CODIGOPEDIDO.Value);
                    if (!respostaSituacao.Success)
                        Logger?.WriteResponse(respostaSituacao);
                }
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(
                    false, "Erro na atualização do status: " + ex.GetInnerMostExceptionMessage());
            }

            Logger?.WriteResponse(response);
            return response;
        }

    }
}
