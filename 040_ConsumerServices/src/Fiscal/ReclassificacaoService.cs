/*
 * Manages reclassification periods stored as PRODUTONFRECLAS rows and the pair of fiscal notes,
 * exit and entry, linked to each one. SalvarInfo writes a period stretched to whole days,
 * VerificarPeriodoExistente tests for overlaps, and SelecionarInfo and Pesquisar read rows and
 * pass each through FormatarInfo, which asks the fiscal generator for the exit and entry NFINFO
 * and looks up their NFE rows. ObterPermissaoEmitir turns that assembled info into flags saying
 * which note may still be issued, while GerarReclassificacao builds, validates and saves both
 * notes inside one database transaction. The repository and both services stay null until
 * Inicializar runs, so it must be called before any other method.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Services.Fiscal.Info;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.EF.Patterns;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Fiscal;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Serviço de Reclassificação
    /// </summary>
    public class ReclassificacaoService : ServiceContext
    {
        #region Repositories
        /// <summary>
        /// Repository over the reclassification periods, built on this service's Db in Inicializar.
        /// </summary>
        EFRepository<PRODUTONFRECLAS> rep;
        #endregion

        #region Services
        /// <summary>
        /// The fiscal generator comes from SrvCreator, while InfoService is built directly with
        /// this service's Logger and Db.
        /// </summary>
        Info.GeradorFiscalService srvGeradorFiscal;
        InfoService srvInfo;
        #endregion

        /// <summary>
        /// Serviço de Reclassificação
        /// </summary>
        public ReclassificacaoService() { }

        /// <inheritdoc/>
        public override void Inicializar()
        {
            rep = new EFRepository<PRODUTONFRECLAS>(Db);
            srvGeradorFiscal = SrvCreator.CriarGeradorFiscalService();
            srvInfo = new InfoService(Logger,Db);
        }

        /// <summary>
        /// Verifica se existe período já cadastrado
        /// </summary>
        /// <param name="periodo">Período</param>
        /// <returns></returns>
        public SingleResponse<bool> VerificarPeriodoExistente(Intervalo<DateTime> periodo)
        {
            try
            {
                // Starts as true and only becomes false when the query finds no row at all, so one
                // or many overlapping rows both give true.
                bool existePeriodo = true;

                // A stored period matches when it overlaps the given one in any way.
                // For example, a stored 1–31 March is found for 1 February to 30 April,
                // because it lies inside it.
                Expression<Func<PRODUTONFRECLAS, bool>> expressao = r =>
                    r.INICIOEM <= periodo.Termino && r.TERMINOEM >= periodo.Inicio;

                int qtdOcorrencias = rep.Search(expressao).Count();

                if (qtdOcorrencias == 0)
                {
                    existePeriodo = false;
                }

                return new SingleResponse<bool>
                {
                    Model = existePeriodo
                };
            }
            catch (Exception ex)
            {
                // On an exception the response carries the error and Model keeps its default of
                // false.
                return new SingleResponse<bool>(ex);
            }
        }

        /// <summary>
        /// Formata info
        /// </summary>
        /// <param name="elto">Reclassificacao</param>
        /// <returns></returns>
        private SingleResponse<ReclassificacaoInfo> FormatarInfo(PRODUTONFRECLAS elto)
        {
            try
            {
                // Built per call on the same Db, so it reads through the same context as the
                // period repository.
                var repNFe = new EFRepository<NFE>(Db);

                var reclassificacaoInfo = new ReclassificacaoInfo()
                {
                    Codigo = elto.CODIGO,
                    InicioEm = elto.INICIOEM,
                    TerminoEm = elto.TERMINOEM
                };

                // Exit comes before entry: a missing exit NFINFO returns before anything is
                // filled, while a missing entry NFINFO leaves Saida filled and Entrada null.
                NFTipos[] tiposNota = { NFTipos.ReclassificacaoSaida, NFTipos.ReclassificacaoEntrada };

                foreach (NFTipos tipoNota in tiposNota)
                {
                    NFINFO nf = srvGeradorFiscal.RetornarInfoReclas(reclassificacaoInfo.Codigo.Value, tipoNota);
                    if (nf == null)
                    {
                        // The early return is a success response carrying partial info;
                        // ObterPermissaoEmitir later rejects it because one side is null.
                        return new SingleResponse<ReclassificacaoInfo>(reclassificacaoInfo);
                    }

                    // PossuiNotaEmitida stays false unless at least one NFE row points at this
                    // NFINFO, whatever that row's situation.
                    var nfReclas = new ReclassificacaoNF()
                    {
                        CodNFInfo = nf.CODIGO,
                        PossuiNotaEmitida = false
                    };

                    if (tipoNota == NFTipos.ReclassificacaoSaida)
                    {
                        reclassificacaoInfo.Saida = nfReclas;
                    }
                    else
                    {
                        reclassificacaoInfo.Entrada = nfReclas;
                    }

                    // CODIGO is passed as the ordering key, so LastOrDefault below picks the
                    // authorised note with the highest CODIGO, for example 10 when notes 10
                    // (authorised) and 11 (rejected) exist.
                    var notasEmitidas = repNFe.Search(r => r.CODNFINFO == nf.CODIGO, r => r.CODIGO);
                    if (notasEmitidas.Count() == 0)
                    {
                        continue;
                    }

                    nfReclas.PossuiNotaEmitida = true;

                    // If notes exist but none is authorised, CodNFe, NumNF and ChaveNF stay null;
                    // ObterPermissaoEmitir reads that null ChaveNF as an issued note that was
                    // never authorised.
                    var ultimaNota = notasEmitidas.Where(r => r.CODIGOSITUACAO == (short)SituacoesNFCe.Autorizada).LastOrDefault();

                    if (ultimaNota != null)
                    {
                        nfReclas.CodNFe = ultimaNota.CODIGO;
                        nfReclas.NumNF = ultimaNota.NUMERO;
                        nfReclas.ChaveNF = ultimaNota.CHAVEACESSO;
                    }
                }

                return new SingleResponse<ReclassificacaoInfo>(reclassificacaoInfo);
            }
            catch (Exception ex)
            {
                // Any failure, including a NullReferenceException from a null element, comes back
                // as an error response instead of being thrown.
                return new SingleResponse<ReclassificacaoInfo>(ex);
            }
        }

        /// <summary>
        /// Seleciona informações para exibição e criação
        /// </summary>
        /// <param name="codigo">Código da Reclassificação</param>
        /// <returns></returns>
        public SingleResponse<ReclassificacaoInfo> SelecionarInfo(int codigo)
        {
            try
            {
                var elto = rep.Find(codigo);

                // The response from FormatarInfo is returned unchanged, success or failure.
                return FormatarInfo(elto);
            }
            catch (Exception ex)
            {
                return new SingleResponse<ReclassificacaoInfo>(ex);
            }
        }

        /// <summary>
        /// Pesquisa reclassificações
        /// </summary>
        /// <param name="periodo">Período</param>
        /// <returns></returns>
        public ListResponse<ReclassificacaoInfo> Pesquisar(Intervalo<DateTime> periodo)
        {
            var elements = new List<ReclassificacaoInfo>();

            try
            {
                // Only the start date is filtered, so a row is found when INICIOEM falls inside
                // the period; a stored 25 January to 10 February is not found for 1 to 28
                // February, unlike the overlap test in VerificarPeriodoExistente.
                var fetch = rep.Search(r => r.INICIOEM >= periodo.Inicio && r.INICIOEM <= periodo.Termino,
                    r => r.INICIOEM);

                foreach (var elto in fetch)
                {
                    var response = FormatarInfo(elto);
                    // One element that cannot be formatted aborts the whole search, and the items
                    // gathered so far are dropped.
                    if (!response.Success)
                    {
                        // Caught by the generic handler below, so the caller gets a failed
                        // ListResponse built from this exception.
                        throw new ResponseException(response);
                    }

                    elements.Add(response.Model);
                }

                return new ListResponse<ReclassificacaoInfo>(elements);
            }
            catch(Exception ex)
            {
                return new ListResponse<ReclassificacaoInfo>(ex);
            }
        }

        /// <summary>
        /// Salva info de Reclassificacao
        /// </summary>
        /// <param name="modelo">Modelo</param>
        /// <returns></returns>
        public SingleResponse<int> SalvarInfo(ReclassificacaoInfo modelo)
        {
            try
            {
                bool novo = false;
                PRODUTONFRECLAS elto;

                // A null Codigo means insert; any value loads the stored row to update it.
                if (modelo.Codigo != null)
                {
                    elto = rep.Find(modelo.Codigo);
                }
                else
                {
                    novo = true;

                    // DATAINSERT is only set on insert, so editing a period keeps its first
                    // insertion time.
                    elto = new PRODUTONFRECLAS
                    {
                        DATAINSERT = DateTime.Now
                    };
                }

                // The start and end are moved to the first and last minute of their days, so a
                // saved period always covers whole days regardless of the times sent in.
                elto.INICIOEM = modelo.InicioEm.RetornarPrimeiroMinutoDoDia();
                elto.TERMINOEM = modelo.TerminoEm.RetornarUltimoMinutoDoDia();

                if (novo)
                {
                    rep.Add(elto);
                }
                else
                {
                    rep.Modify(elto);
                }

                Db.SaveChanges();

                // Read after SaveChanges so that a new row's key, if the database assigns it, is
                // already present.
                var codigoReclassificacao = elto.CODIGO;

                return new SingleResponse<int>(true, PadraoRes.SalvoComSucesso) {
                    Model = codigoReclassificacao
                };
            }
            catch (Exception ex)
            {
                return new SingleResponse<int>(ex);
            }
        }

        /// <summary>
        /// Executa geração de reclassificação
        /// </summary>
        /// <param name="param">Parametros para geração de dklassificação</param>
        /// <returns></returns>
        public IExecutionResponse GerarReclassificacao(DadosNotaReclasParam param)
        {
            // Stays null until a step assigns it; every path through try and the two catch blocks
            // sets it before finally reads it.
            IExecutionResponse response = null;
            DbContextTransaction transaction = null;

            try
            {
                // The generator returns both the exit and entry note in one response; a failure
                // here ends the method before any transaction exists.
                var notas = srvGeradorFiscal.GerarInfoNotasReclassificacao(param, 5926, 1926);
                if (!notas.Success)
                {
                    throw new ResponseException(notas);
                }

                // Both notes are validated before anything is written, so an invalid entry note
                // leaves no exit note saved either.
                response = srvGeradorFiscal.ValidarNota(notas.Model.NotaSaidaInsumo);
                if (!response.Success)
                {
                    throw new ResponseException(response);
                }

                response = srvGeradorFiscal.ValidarNota(notas.Model.NotaEntradaProduto);
                if (!response.Success)
                {
                    throw new ResponseException(response);
                }

                // Started only after validation passes, which is why finally checks for null
                // before committing or rolling back.
                transaction = Db.Database.BeginTransaction();

                // The responses from SalvarInfoNota are checked, so a save that reports failure
                // rolls the transaction back.
                var respSaida = srvInfo.SalvarInfoNota(notas.Model.NotaSaidaInsumo,false);
                if (!respSaida.Success)
                {
                    throw new ResponseException(respSaida);
                }
                var respEntrada = srvInfo.SalvarInfoNota(notas.Model.NotaEntradaProduto,false);
                if (!respEntrada.Success)
                {
                    throw new ResponseException(respEntrada);
                }

                // This assignment is the only successful response, so finally commits only when
                // both saves have reported success.
                response = new ExecutionResponse(true, "Reclassificação criada com sucesso.");
            }
            catch(ResponseException ex)
            {
                // Failed responses raised by the steps are logged and converted to
                // SingleResponse<long>, keeping the step's message for the caller.
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<long>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Unexpected exceptions are logged and wrapped, which also makes finally roll back
                // an open transaction.
                response = new SingleResponse<long>(ex);
            }
            finally
            {
                if (transaction != null)
                {
                    if (response.Success)
                        transaction.Commit();
                    else
                        transaction.Rollback();
                }
            }

            return response;
        }

        /// <summary>
        /// Método que retorna as informações da nota, indicando se pode ser emitida ou não
        /// </summary>
        /// <param name="info">Informações de reclassificação</param>
        /// <returns></returns>
        public SingleResponse<PermissaoEmitirInfo> ObterPermissaoEmitir(ReclassificacaoInfo info)
        {
            try
            {
                // A null side comes from FormatarInfo not finding the NFINFO for that side.
                if (info.Saida == null || info.Entrada == null)
                {
                    throw new RuleValidationException("Não existe informações para as notas de saída ou entrada.");
                }
                var permissao = new PermissaoEmitirInfo()
                {
                    Saida = false,
                    Entrada = false
                };

                // Each side has three outcomes: no issued note allows issuing (true); an issued
                // note with an access key gives false without error; an issued note without a key
                // raises an error.
                if (!info.Saida.PossuiNotaEmitida)
                {
                    permissao.Saida = true;
                } else
                if (info.Saida.ChaveNF == null)
                {
                    throw new RuleValidationException(string.Format("Existe nota fiscal emitida não autorizada para '{0}'.", "saída"));
                }

                // The exit side is checked first, so an exit error hides any problem with the
                // entry side; for example, an authorised exit and no entry note yield Saida false
                // and Entrada true.
                if (!info.Entrada.PossuiNotaEmitida)
                {
                    permissao.Entrada = true;
                }
                else
                if (info.Entrada.ChaveNF == null)
                {
                    throw new RuleValidationException(string.Format("Existe nota fiscal emitida não autorizada para '{0}'.", "entrada"));
                }

                return new SingleResponse<PermissaoEmitirInfo>(permissao);
            }
            catch (Exception ex)
            {
                return new SingleResponse<PermissaoEmitirInfo>(ex);
            }
        }

        /// <summary>
        /// Retorna as opções de Filtro
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> RetornarOpcoesFiltro()
        {
            // Pairs each filter key from FiltrosDataReclassificacao with its display label, start
            // date first and end date second.
            var opcoesFiltro = new List<KeyValuePair<string, string>>();

            var opcao = new KeyValuePair<string, string>(FiltrosDataReclassificacao.Inicio, "Data de Início");
            opcoesFiltro.Add(opcao);

            opcao = new KeyValuePair<string, string>(FiltrosDataReclassificacao.Termino, "Data de Término");
            opcoesFiltro.Add(opcao);

            return opcoesFiltro;
        }
    }
}
