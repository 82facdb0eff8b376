/*
 * Records and tracks requests to send fiscal notes to the SEFAZ web service as SOLICNFINFO rows,
 * each tied to an NF Info and optionally to an NFCe or NFe. Requests are created with a server
 * timestamp and the action's description string; later results pass through AtualizarEnvio,
 * AtualizarRetorno and Baixar into Atualizar, which stamps the first processing and routes later
 * messages to SOLICNFINFOHIST. Queries build LINQ expression filters by NF Info or by order and
 * share PesquisarInterno. srvDb is only set in Inicializar, so that must run before any method
 * that reads the server clock. Errors are mostly returned inside response objects rather than
 * thrown.
 */
using System;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using System.Data.Entity;
using CALVONO.Common.Fiscal;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.EF.Patterns;
using System.Threading.Tasks;
using System.Linq;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Consumer.Data.Context;
using MelvoLix.NFe;

namespace Consumer.Services.Fiscal.Info
{
    /// <summary>
    /// Carries the changes Atualizar applies to a request; a null property means that field is left
    /// as it is.
    /// </summary>
    public class SolicitacaoParam
    {
        /// <summary>
        /// Copied to CODIGOSTATUS only on the first update of a request, while PROCESSADOEM is
        /// still empty.
        /// </summary>
        public short? CodigoStatus { get; set; }
        
        public string Mensagem { get; set; }
        
        /// <summary>
        /// True sets ATIVO to "0", false sets it to "1", and null keeps the current value.
        /// </summary>
        public bool? Finalizar { get; set; }

        public long? CodNFCe { get; set; }

        public long? CodNFe { get; set; }
    }

    /// <summary>
    /// Filter of PesquisarAsync: FiltroSolicitacaoNFInfo or FiltroSolicitacaoPedido.
    /// </summary>
    public interface IFiltroSolicitacao
    {
    }

    /// <summary>
    /// Selects requests by the NF Info they belong to.
    /// </summary>
    public class FiltroSolicitacaoNFInfo : IFiltroSolicitacao
    {
        public long CodNFInfo { get; set; }
    }

    /// <summary>
    /// Selects requests through the order of their NF Info, using the NFINFO navigation property.
    /// </summary>
    public class FiltroSolicitacaoPedido : IFiltroSolicitacao
    {
        public int CodPedido { get; set; }
    }

    /// <summary>
    /// Serviço de gerenciamento das solicitações de envio para o web service da SEFAZ
    /// </summary>
    public class SolicitacaoService : ServiceContext
    {
        /// <summary>
        /// Created in Inicializar and used for the server date and time; it is null before that
        /// call.
        /// </summary>
        DbService srvDb;

        /// <summary>
        /// Minimum gap, in seconds, that VerificarIntervaloInterno requires between requests of the
        /// same action.
        /// </summary>
        private const short IntervaloEntreTentativas = 180;

        public SolicitacaoService(ILogger logger, string connectionString) : base(logger, connectionString)
        {

        }

        public SolicitacaoService(ILogger logger, ConsumerContext context) : base(logger, context)
        {

        }

        public override void Inicializar()
        {
            // Shares this service's logger and context, so server time lookups use the same
            // database as the requests.
            this.srvDb = new DbService(Logger, Db);
        }
        
        #region Métodos internos para padronizar a criação de solicitação
        /// <summary>
        /// Cria uma solicitação de envio para a SEFAZ.
        /// </summary>
        /// <param name="codNFInfo">Código da NF Info.</param>
        /// <param name="acao">Ação desejada.</param>
        /// <param name="codNFCe">Código da NFCe caso a ação seja referente a NFCe.</param>
        /// <param name="codNFe">Código da NFe caso a ação seja referente a NFe.</param>
        private SingleResponse<long> CriarInterno(long codNFInfo, AcoesNF acao, long? codNFCe, long? codNFe)
        {
            SingleResponse<long> response;

            // ACAO stores the enum's description text, not its numeric value, and the queries
            // below compare against that same text.
            var item = new SOLICNFINFO()
            {
                INSERIDOEM = srvDb.ObterDataHoraServidor(),
                CODNFINFO = codNFInfo,
                ACAO = acao.GetDescription(),
                CODNFCE = codNFCe,
                CODNFE = codNFe,
            };

            try
            {
                Db.Entry(item).State = EntityState.Added;

                // The CODIGO returned below is read only after SaveChanges, so a key assigned by
                // the database on insert is included.
                Db.SaveChanges();

                response = new SingleResponse<long>(item.CODIGO);

            }
            catch (Exception e)
            {
                response = new SingleResponse<long>(e);
            }

            return response;
        }

        /// <summary>
        /// Cria uma solicitação de envio para a SEFAZ referente a uma NFCe.
        /// </summary>
        /// <param name="codNFCe">Código da NFCe.</param>
        /// <param name="acao">Ação desejada.</param>
        public SingleResponse<long> AdicionarNFCe(long codNFCe, AcoesNF acao)
        {
            SingleResponse<long> response;

            try
            {
                // Looks the NFCe up by its key; a missing note is turned into a
                // NullReferenceException so the catch below returns a failed response.
                var nfce = new EFRepository<NFCE>(Db).Find(codNFCe);

                if (nfce == null)
                {
                    throw new System.NullReferenceException();
                }

                // A request cannot be stored without an NF Info, so an NFCe that is not linked to
                // one is rejected.
                if (!nfce.CODNFINFO.HasValue)
                {
                    throw new RuleValidationException("CODNFINFO nulo");
                }

                // Links the request to both the NF Info and the NFCe, leaving CODNFE empty.
                response = CriarInterno(nfce.CODNFINFO.Value, acao, nfce.CODIGO, null);

            }
            catch (Exception e)
            {
                response = new SingleResponse<long>(e);
            }

            return response;
        }

        /// <summary>
        /// Cria uma solicitação de envio para a SEFAZ referente a uma NFe.
        /// </summary>
        /// <param name="codNFe">Código da NFe.</param>
        /// <param name="acao">Ação desejada.</param>
        public SingleResponse<long> AdicionarNFe(long codNFe, AcoesNF acao)
        {
            SingleResponse<long> response;

            try
            {
                // Same checks as AdicionarNFCe, but for an NFe.
                var nfe = new EFRepository<NFE>(Db).Find(codNFe);

                if (nfe == null)
                {
                    throw new System.NullReferenceException();
                }

                if (!nfe.CODNFINFO.HasValue)
                {
                    throw new RuleValidationException("CODNFINFO nulo");
                }

                // Links the request to both the NF Info and the NFe, leaving CODNFCE empty.
                response = CriarInterno(nfe.CODNFINFO.Value, acao, null, nfe.CODIGO);

            }
            catch (Exception e)
            {
                response = new SingleResponse<long>(e);
            }

            return response;
        }
        #endregion
        
        /// <summary>
        /// Cria uma solicitação de envio para a SEFAZ
        /// </summary>
        /// <param name="acao"></param>
        /// <param name="conteudo"></param>
        public SingleResponse<long> Adicionar(AcoesNF acao, ConteudoEmissao conteudo)
        {
            SingleResponse<long> response;

            try
            {
                // Unlike CriarInterno, this request carries no NFCe or NFe code; these can be
                // filled in later through Atualizar. A null conteudo fails here and is returned as
                // an error.
                var item = new SOLICNFINFO()
                {
                    INSERIDOEM = srvDb.ObterDataHoraServidor(),
                    CODNFINFO = conteudo.CodigoNFInfo,
                    ACAO = acao.GetDescription()
                };

                Db.Entry(item).State = EntityState.Added;

                Db.SaveChanges();

                response = new SingleResponse<long>(item.CODIGO);

            }
            catch (Exception e)
            {
                response = new SingleResponse<long>(e);
            }

            return response;
        }

        /// <summary>
        /// Atualiza a solicitação de envio para a SEFAZ
        /// </summary>
        /// <param name="codSolicitacao"></param>
        /// <param name="param"></param>
        public IExecutionResponse Atualizar(long codSolicitacao, SolicitacaoParam param)
        {
            IExecutionResponse response;

            try
            {
                // An unknown code raises KeyNotFoundException, which the catch below turns into a
                // failed response.
                var item = Db.SOLICNFINFO.Where(r => r.CODIGO == codSolicitacao).FirstOrDefault();

                if (item == null)
                {
                    throw new System.Collections.Generic.KeyNotFoundException($"Solicitação {codSolicitacao} não encontrada.");
                }

                // One server timestamp is shared by PROCESSADOEM and any history row written in
                // this call.
                var dtAgora = srvDb.ObterDataHoraServidor();

                if (param.Finalizar.HasValue)
                {
                    if (param.Finalizar.Value)
                        item.ATIVO = "0";
                    else
                        item.ATIVO = "1";
                }

                // Note codes are only overwritten when a value is given, so an update without them
                // keeps the codes already stored.
                if (param.CodNFCe.HasValue)
                {
                    item.CODNFCE = param.CodNFCe;
                }

                if (param.CodNFe.HasValue)
                {
                    item.CODNFE = param.CodNFe;
                }

                // The first update of a request stamps PROCESSADOEM and stores its status and
                // message on the request itself. Any later update keeps the original status and
                // message and writes the new message to SOLICNFINFOHIST instead. For example, a
                // first call with status 100 sets CODIGOSTATUS to 100, and a second call with
                // status 135 leaves it at 100 and adds a history row.
                if (item.PROCESSADOEM.HasValue == false)
                {
                    item.PROCESSADOEM = dtAgora;

                    if (param.CodigoStatus.HasValue)
                        item.CODIGOSTATUS = param.CodigoStatus;
                    // An empty message does not overwrite a stored one; a non-empty one is passed
                    // through LadoEsquerdo with 1000.
                    if (string.IsNullOrEmpty(param.Mensagem) == false)
                        item.MENSAGEM = param.Mensagem.LadoEsquerdo(1000);
                }
                else
                {
                    var itemHist = new SOLICNFINFOHIST()
                    {
                        CODSOLICNFINFO = item.CODIGO,
                        INSERIDOEM = dtAgora,
                        MENSAGEM = param.Mensagem.LadoEsquerdo(1000)
                    };

                    // The history row is added in the same SaveChanges as the request changes, so
                    // both are saved together.
                    Db.Entry(itemHist).State = EntityState.Added;
                }

                // ATIVO and the note codes are still applied on later updates, even though status
                // and message are not.
                Db.Entry(item).State = EntityState.Modified;

                Db.SaveChanges();

                response = new ExecutionResponse();

            }
            catch (Exception e)
            {
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Atualiza a solicitação de envio para a SEFAZ
        /// </summary>
        /// <param name="codigoStatus"></param>
        /// <param name="codSolicitacao"></param>
        /// <param name="mensagemOriginal"></param>
        public IExecutionResponse AtualizarEnvio(long codSolicitacao, short? codigoStatus = null, string mensagemOriginal = null, long? codNFCe = null, long? codNFe = null)
        {
            IExecutionResponse response;

            try
            {
                var param = new SolicitacaoParam()
                {
                    CodigoStatus = codigoStatus,
                    Mensagem = mensagemOriginal,
                    CodNFCe = codNFCe,
                    CodNFe = codNFe
                };
                    
                // A request is finished only when a note code comes back and the status is not
                // 8888. For example, codNFe 5 with status 100 sets ATIVO to "0"; codNFe 5 with
                // status 8888 records the code but leaves ATIVO unchanged; with no note code,
                // Finalizar stays null and ATIVO is not touched.
                if (codNFCe.HasValue || codNFe.HasValue)
                {
                    if (codigoStatus != 8888)
                    {
                        param.Finalizar = true;
                    }
                }

                response = Atualizar(codSolicitacao, param);

            }
            catch (Exception e)
            {
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Alimenta o registro de atualização da solicitação com o conteúdo do retorno da SEFAZ
        /// </summary>
        /// <param name="codSolicitacao"></param>
        /// <param name="retorno"></param>
        public IExecutionResponse AtualizarRetorno(long codSolicitacao, object retorno)
        {
            IExecutionResponse response;

            try
            {
                // Converte para o retorno que deve ser utilizado
                SolicitacaoParam param;

                // Only the two SEFAZ return types below are accepted; any other object, including
                // null, raises RuleValidationException and comes back as a failed response.
                var retEnvioNFe = retorno as RetornoResolucaoNFe;

                if (retEnvioNFe != null)
                {
                    // Messages here go through LadoEsquerdo with 255 before Atualizar applies its
                    // own 1000 limit. Finalizar is not set, so ATIVO stays as it is.
                    param = new SolicitacaoParam()
                    {
                        CodigoStatus = retEnvioNFe.CodigoStatus,
                        Mensagem = retEnvioNFe.Mensagem.LadoEsquerdo(255)
                    };
                }
                else
                {
                    var retCancelamentoNFe = retorno as RetornoCancelamentoNFe;

                    if (retCancelamentoNFe != null)
                    {
                        param = new SolicitacaoParam()
                        {
                            CodigoStatus = retCancelamentoNFe.CodigoStatus,
                            Mensagem = retCancelamentoNFe.Mensagem.LadoEsquerdo(255)
                        };
                    }
                    else
                    {
                        throw new RuleValidationException("Tipo de retorno não inválido.");
                    }
                }

                response = Atualizar(codSolicitacao, param);
            }
            catch (Exception e)
            {
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Finaliza a solicitação registrando a mensagem informada
        /// </summary>
        /// <param name="codSolicitacao"></param>
        /// <param name="mensagem"></param>
        public IExecutionResponse Baixar(long codSolicitacao, string mensagem)
        {
            // Finishing always sets ATIVO to "0". If the request was processed already, the
            // message goes to the history instead of the request.
            var param = new SolicitacaoParam()
            {
                Mensagem = mensagem,
                Finalizar = true
            };

            return Atualizar(codSolicitacao, param);
        }

        /// <summary>
        /// Incrementa o número de tentativas da solicitação
        /// </summary>
        /// <param name="codSolicitacao"></param>
        public IExecutionResponse IncrementarTentativas(long codSolicitacao)
        {
            IExecutionResponse response;

            try
            {
                SOLICNFINFO item = Db.SOLICNFINFO.Where(r => r.CODIGO == codSolicitacao).FirstOrDefault();

                if(item == null)
                {
                    throw new KeyNotFoundException();
                }

                // Attempts can only be counted before the first processing; once PROCESSADOEM is
                // set, the request is rejected.
                if(item.PROCESSADOEM != null)
                {
                    throw new RuleValidationException("Solicitação processada anteriormente!");
                }

                // A null counter counts as 0, so the first call stores 1 and a counter of 3
                // becomes 4.
                item.NROTENTATIVA = (short)((item.NROTENTATIVA ?? 0) + 1);

                Db.Entry(item).State = EntityState.Modified;

                Db.SaveChanges();

                response = new ExecutionResponse();

            }
            catch (Exception e)
            {
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Adiciona um registro no histórico da solicitação
        /// </summary>
        /// <param name="codSolicitacao"></param>
        /// <param name="mensagem"></param>
        public IExecutionResponse AdicionarHistorico(long codSolicitacao, string mensagem)
        {
            ExecutionResponse response;

            // The record is built outside the try block, so an exception from the server time
            // lookup or from LadoEsquerdo reaches the caller instead of being returned in the
            // response.
            var item = new SOLICNFINFOHIST()
            {
                CODSOLICNFINFO = codSolicitacao,
                INSERIDOEM = srvDb.ObterDataHoraServidor(),
                MENSAGEM = mensagem.LadoEsquerdo(1000)
            };

            try
            {
                // The request code is not checked here; the row is inserted with whatever
                // codSolicitacao is passed.
                Db.Entry(item).State = EntityState.Added;

                Db.SaveChanges();

                response = new ExecutionResponse();

            }
            catch (Exception e)
            {
                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Retorna a solicitação pelo seu código
        /// </summary>
        /// <param name="codSolicitacao"></param>
        public SingleResponse<SOLICNFINFO> Selecionar(long codSolicitacao)
        {
            SingleResponse<SOLICNFINFO> response;

            try
            {
                // An unknown code is not an error: the response succeeds with a null model.
                var item = Db.SOLICNFINFO.Where(r => r.CODIGO == codSolicitacao).FirstOrDefault();

                response = new SingleResponse<SOLICNFINFO>(item);
            }
            catch (Exception e)
            {
                response = new SingleResponse<SOLICNFINFO>(e);
            }

            return response;
        }

        private ListResponse<SOLICNFINFO> PesquisarInterno(System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro, AcoesNF? acao)
        {
            ListResponse<SOLICNFINFO> response = null;

            string temp = null;

            // The action filter is only added when an action is given; ACAO holds the description
            // text, so the value is converted before the comparison.
            if(acao != null)
            {
                temp = acao != null ? acao.Value.GetDescription() : null;

                // The description is computed into a local first, so the expression compares ACAO
                // against a captured value.
                filtro = filtro.And(r => r.ACAO == temp);
            }

            try
            {
                // Results are sorted by CODIGO in ascending order, which keeps insertion order
                // when codes grow with each insert.
                var itens = Db.SOLICNFINFO
                        .Where(filtro)
                        .OrderBy(r => r.CODIGO)
                        .ToList();

                response = new ListResponse<SOLICNFINFO>(itens);
            }
            catch (Exception e)
            {
                Logger?.WriteError(e, "Erro na consulta de solicitações");
                response = new ListResponse<SOLICNFINFO>(e);
            }

            return response;
        }

        /// <summary>
        /// Retorna as solicitações de envio para a SEFAZ filtradas conforme os parâmetros recebidos
        /// </summary>
        /// <param name="filtroSolic"></param>
        /// <param name="acao"></param>
        /// <param name="somenteAtivos"></param>
        public async Task<ListResponse<SOLICNFINFO>> PesquisarAsync(IFiltroSolicitacao filtroSolic, AcoesNF? acao, bool somenteAtivos = true)
        {
            ListResponse<SOLICNFINFO> response = null;

            System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro = null;

            // The concrete filter type chooses the condition: by NF Info code, or by the order of
            // the linked NF Info.
            if (filtroSolic is FiltroSolicitacaoNFInfo fnfinfo)
            {
                filtro = (r => r.CODNFINFO == fnfinfo.CodNFInfo);
            }
            else if (filtroSolic is FiltroSolicitacaoPedido fpedido)
            {
                filtro = (r => r.NFINFO.CODPEDIDO == fpedido.CodPedido);
            }

            if (somenteAtivos)
            {
                // A null ATIVO counts as active, the same as "1"; only requests finished with "0"
                // are excluded.
                filtro = filtro.And(r => r.ATIVO == null || r.ATIVO == "1");
            }

            try
            {
                response = PesquisarInterno(filtro, acao);
            }
            catch (Exception e)
            {
                response = new ListResponse<SOLICNFINFO>(e);
            }

            // The query runs synchronously above, and the finished result is only wrapped in a
            // completed task.
            return await Task.FromResult(response);
        }

        /// <summary>
        /// Verifica se existem solicitações ativas conforme o filtro e a ação recebidos
        /// </summary>
        /// <param name="filtro"></param>
        /// <param name="acao"></param>
        private SingleResponse<bool> VerificarPendentesInterno(System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro, AcoesNF acao)
        {
            var boFlag = false;

            // Failures of the search are passed on through ToSingleResponse instead of being
            // reported as "no pending requests".
            var response = PesquisarInterno(filtro, acao);

            if (!response.Success)
            {
                return response.ToSingleResponse<bool>();
            }

            // Checks activity in memory with the same rule as PesquisarAsync: ATIVO "1" or null
            // means pending.
            if (response.Model.Where(r => r.ATIVO == "1" || r.ATIVO == null).Count() > 0)
            {
                boFlag = true;
            }

            return new SingleResponse<bool>()
            {
                Model = boFlag
            };
        }

        /// <summary>
        /// Verifica se existem envios pendentes para a NF Info
        /// </summary>
        /// <param name="codNFInfo"></param>
        public SingleResponse<bool> VerificarEnviosPendentes(long codNFInfo)
        {
            System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro = (r => r.CODNFINFO == codNFInfo);

            // The literal 0 converts to AcoesNF and reaches PesquisarInterno as a non-null value.
            // The search is therefore limited to requests whose ACAO equals the description of the
            // enum value 0.
            return VerificarPendentesInterno(filtro, 0);
        }

        /// <summary>
        /// Verifica se existem envios pendentes para o pedido
        /// </summary>
        /// <param name="codPedido"></param>
        public SingleResponse<bool> VerificarEnviosPendentesPedido(int codPedido)
        {
            System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro = (r => r.NFINFO.CODPEDIDO == codPedido);

            // Same as VerificarEnviosPendentes, but filtered through the order of the NF Info; the
            // action is again the enum value 0.
            return VerificarPendentesInterno(filtro, 0);
        }

        /// <summary>
        /// Retorna o histórico da solicitação
        /// </summary>
        /// <param name="codSolicitacao"></param>
        public async Task<ListResponse<SOLICNFINFOHIST>> ListarHistoricoAsync(long codSolicitacao)
        {
            ListResponse<SOLICNFINFOHIST> response = null;
            
            try
            {
                // History rows are returned in ascending CODIGO order; the query runs
                // synchronously before the task is created.
                var itens = Db.SOLICNFINFOHIST
                    .Where(r => r.CODSOLICNFINFO == codSolicitacao)
                    .OrderBy(r => r.CODIGO)
                    .ToList();

                response = new ListResponse<SOLICNFINFOHIST>(itens);
            }
            catch (Exception e)
            {
                response = new ListResponse<SOLICNFINFOHIST>(e);
            }

            return await Task.FromResult(response);
        }

        /// <summary>
        /// Verifica se o intervalo mínimo desde a última solicitação foi atingido
        /// </summary>
        /// <param name="filtro"></param>
        /// <param name="acao"></param>
        private IExecutionResponse VerificarIntervaloInterno(System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro, AcoesNF acao)
        {
            IExecutionResponse response;

            SOLICNFINFO lastRegister = null;

            string temp = acao.GetDescription();

            try
            {
                // Every request with this action is considered, whether it is active or not.
                filtro = filtro.And(r => r.ACAO == temp );

                var items = Db.SOLICNFINFO
                                .Where(filtro)
                                .OrderBy(r => r.CODIGO)
                                .ToList();

                if (items.Count() > 0)
                {
                    // Because the list is sorted by CODIGO in ascending order, the last item is
                    // the request with the highest code.
                    lastRegister = items.LastOrDefault();
                }

                // Se não tiver nada na consulta retorna como não havendo limite restrito de tempo
                if (lastRegister == null)
                {
                    response = new ExecutionResponse();
                    return response;
                }

                // The gap is measured from the request's processing time, or from its creation
                // time if it was never processed, to the current server time.
                var duration = (this.srvDb.ObterDataHoraServidor()) - (lastRegister.PROCESSADOEM ?? lastRegister.INSERIDOEM);

                // With a limit of 180 seconds, a request processed 120 seconds ago makes this
                // check fail, while one processed exactly 180 seconds ago passes, because the
                // comparison is strict.
                if (duration.TotalSeconds < IntervaloEntreTentativas)
                {
                    throw new RuleValidationException($"O intervalo de {IntervaloEntreTentativas} segundos ainda não foi atingido em relação a requisição anterior para a Nota Fiscal. Aguarde mais alguns instantes e repita a operação.");
                }

                response = new ExecutionResponse();

            }
            catch (Exception e)
            {
                response = new ExecutionResponse(e);
            }

            return response;
        }
        
        /// <summary>
        /// Verifica se o intervalo mínimo desde a última solicitação da NF Info foi atingido
        /// </summary>
        /// <param name="codNFInfo"></param>
        /// <param name="acao"></param>
        public IExecutionResponse VerificarIntervalo(long codNFInfo, AcoesNF acao)
        {
            // Limits the interval check to requests of one NF Info.
            System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro = (r => r.CODNFINFO == codNFInfo);

            return VerificarIntervaloInterno(filtro, acao);
        }

        /// <summary>
        /// Verifica se o intervalo mínimo desde a última solicitação do pedido foi atingido
        /// </summary>
        /// <param name="codPedido"></param>
        /// <param name="acao"></param>
        public IExecutionResponse VerificarIntervaloPedido(int codPedido, AcoesNF acao)
        {
            // Limits the interval check to every NF Info of the order, so a recent request on any
            // of its notes blocks a new one.
            System.Linq.Expressions.Expression<Func<SOLICNFINFO, bool>> filtro = (r => r.NFINFO.CODPEDIDO == codPedido);

            return VerificarIntervaloInterno(filtro, acao);
        }

    }
}
