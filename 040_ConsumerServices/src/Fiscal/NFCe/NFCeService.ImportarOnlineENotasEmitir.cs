/*
 * Implements two NFC-e service operations: importing one already issued note found by an online
 * query, and listing closed orders that still need a note. The import builds a query keyed by
 * number and series, with field names chosen by the service's document model. It checks the
 * returned note's situation and hands the note to TratarNota together with the order code. The
 * listing combines an expression filter, loads the orders without tracking, keeps those with a
 * positive final value and maps them to DTOs. Both methods report failures inside their response
 * objects instead of throwing.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Progress;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.Services.Extensoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using MelvoLix;
using MelvoLix.Commom;

namespace Consumer.Services.Fiscal.NFCe
{
    public partial class NFCeService : ServiceContext, INotifyProgress, INotifyProgress<ProgressData>
    {
        /// <summary>
        /// A failed online lookup returns that lookup's own response. A ResponseException returns
        /// its message unchanged. Any other exception returns "Erro ao importar" followed by the
        /// innermost exception's message.
        /// </summary>
        public async Task<Consumer.CommonObjects.Responses.IExecutionResponse> ImportarNotaOnlineAsync(ImportacaoParametroNFCe paramImprtacao, MelvoLix.ParametroServicoTecnoSpeed paramServico)
        {
            ResultadoProcessamentoNota resultado = new ResultadoProcessamentoNota();

            DadosNFViewModel dadosNF = null;
            string errorMessage = null;

            try
            {
                ConsultaParametroNFCe param = new ConsultaParametroNFCe();
                // The selected fields depend on the service's current modeloDocumentoFiscal.
                param.Campos.AddRange(CamposNF.SelecionarCamposConsulta(modeloDocumentoFiscal));

                // An NFC-e is filtered by "nnf" and "serie". Any other model uses "ncfe" and
                // "numerocaixa", and the import's Serie value is sent as numerocaixa.
                if (modeloDocumentoFiscal == CALVONO.Common.Fiscal.ModelosDocumentoFiscal.NFCE)
                {
                    param.Filtros.Add(new KeyValuePair<string, string>("nnf", paramImprtacao.Numero.ToString()));
                    param.Filtros.Add(new KeyValuePair<string, string>("serie", paramImprtacao.Serie.ToString()));
                }
                else
                {
                    param.Filtros.Add(new KeyValuePair<string, string>("ncfe", paramImprtacao.Numero.ToString()));
                    param.Filtros.Add(new KeyValuePair<string, string>("numerocaixa", paramImprtacao.Serie.ToString()));
                }

                SingleResponse<RetornoConsultaNF> notaEmitida = await ConsultarNotaOnlineAsync(
                    paramServico, param);

                // The original service message is only logged; the caller gets the lookup response
                // converted to an execution response.
                if (!notaEmitida.Success)
                {
                    Logger?.WriteInfo($"Retorno: {notaEmitida.Model?.MensagemOriginal}");
                    return notaEmitida.ToExecutionResponse();
                }

                // An empty item list throws a plain Exception, so the caller sees it with the
                // "Erro ao importar" prefix.
                if (notaEmitida.Model?.Itens?.Count() == 0)
                    throw new Exception("Nenhum item para importação localizado.");

                // Only the first returned note is imported; any further matches are ignored.
                dadosNF = notaEmitida.Model.Itens.FirstOrDefault();
                if (dadosNF == null)
                    throw new Exception("Nenhuma nota localizada para importação.");

                string situacao = dadosNF.Situacao;
                // Only the Autorizada and Outra situations may be imported. An unrecognized
                // situation (null) or any other value raises a ResponseException that names the
                // raw situation text.
                SituacoesNFCe? novaSituacao = CupomFiscalHelper.VerificarSituacao(situacao);

                if (!novaSituacao.HasValue || !(novaSituacao == SituacoesNFCe.Autorizada || novaSituacao == SituacoesNFCe.Outra))
                    throw new ResponseException($"Não foi possível importar a nota fiscal com a situação {situacao}.");

                // The request carries only the order code. TratarNota also receives the parsed
                // situation and the "Importar" label.
                SolicitacaoEnvioViewModel solicitacao = new SolicitacaoEnvioViewModel()
                {
                    CodigoPedido = paramImprtacao.CodigoPedido,
                };

                return TratarNota(solicitacao, resultado, dadosNF, novaSituacao.Value, "Importar");
            }
            catch (ResponseException ex)
            {
                Logger?.WriteError(ex.Message);
                errorMessage = ex.Message;
                return new ExecutionResponse(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                errorMessage = $"Erro ao importar: {ex.GetInnerMostExceptionMessage()}";
                return new ExecutionResponse(ex, errorMessage);
            }
        }

        /// <summary>
        /// Lists closed orders that have no note issued, where NOTAEMITIDA is null or 0, newest
        /// code first and limited to param.Take.
        /// </summary>
        public async Task<ListResponse<NFCeEmitirDto>> NotasEmitirBuscarAsync(PesquisaNotasEmitirParam param)
        {
            ListResponse<NFCeEmitirDto> list = new ListResponse<NFCeEmitirDto>();

            // When a start-of-use date is configured, orders closed before it are excluded.
            DateTime? inicio = configNfce.DATAINICIALUSO;

            System.Linq.Expressions.Expression<Func<PEDIDOS, bool>> filtrar =
                    r => r.DATAFECHAMENTO != null &&
                        (r.NOTAEMITIDA == null || r.NOTAEMITIDA == 0);

            if (inicio.HasValue)
                filtrar = filtrar
                    .And(r => r.DATAFECHAMENTO >= inicio.Value);

            // The period bounds apply to the opening date, not the closing date. Both bounds are
            // inclusive and optional: with only Inicio set, the range is open-ended.
            if (param.Periodo.Inicio.HasValue)
                filtrar = filtrar
                    .And(r => r.DATAABERTURA >= param.Periodo.Inicio.Value);

            if (param.Periodo.Termino.HasValue)
                filtrar = filtrar
                    .And(r => r.DATAABERTURA <= param.Periodo.Termino.Value);

            // Ordering by descending CODIGO before Take fetches the Take highest order codes that
            // pass the filter.
            var query = Db.PEDIDOS
                .Listar()
                .AsNoTracking()
                .Include(r => r.CONTATOSCOLABORADOR)
                .Where(filtrar)
                .OrderByDescending(r => r.CODIGO)
                .Take(param.Take);

            try
            {
                // The query runs here, inside the try, so database errors become a failed response
                // rather than an exception.
                var entities = await query.ToListAsync();

                // The positive-value check runs in memory after Take, so the list can hold fewer
                // than Take orders. For example, Take 50 with 3 zero-value orders yields 47.
                var filteredEntities = entities.Where(r => r.ValorFinal > 0);

                // The projection is deferred over the already loaded list. NomeColaborador is null
                // when the order has no collaborator contact.
                list.Model = filteredEntities.Select(r => new NFCeEmitirDto
                {
                    CodigoPedido = r.CODIGO,
                    DataFechamento = r.DATAFECHAMENTO,
                    ValorTotalItens = r.VALORTOTALITENS,
                    TotalServico = r.TOTALSERVICO,
                    ValorEntrega = r.VALORENTREGA,
                    TotalDesconto = r.TOTALDESCONTO,
                    TotalDescontoIcmsDeson = r.TOTALDESCONTOICMSDESON,
                    ValorTroco = r.VALORTROCO,
                    ValorTotal = r.ValorFinal,
                    NomeColaborador = r.CONTATOSCOLABORADOR?.NOME,
                    Tipo = r.Tipo,
                    Status = r.Status
                });
            }
            catch (Exception ex)
            {
                // On failure, Model stays unset and only the innermost exception's message is
                // reported.
                list.Success = false;
                list.ErrorMessage = ex.GetInnerMostExceptionMessage();
            }

            return list;
        }
    }
}
