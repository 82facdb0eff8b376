/*
 * Stores, searches, counts, resets, expires and deletes message rows that are grouped by TAG and
 * queue name (NOME), all through the Options.Unit.FilaMensagem repository. Inserts build an entity
 * with a fresh GUID id, the local insertion time and a zero NUMERORETIRADA, copy the dto onto it
 * and validate it before adding it. Searches build LINQ expression filters and map each entity to
 * MensagemInfo. An EXPIRAEM value of null marks a message as live: the single-tag lookups skip
 * rows that have one, Expirar sets it and AjustarRetirada clears it again.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.Services.V20.Geral.Mappers;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Geral
{
    /// <summary>
    /// Every public method catches its own exceptions and returns a response object instead of
    /// throwing, and logs through Logger only when one is set, because the ?. skips the call on
    /// null.
    /// </summary>
    public class FilaMensagemService : ServiceUnit,
                                       IFilaMensagemService,
                                       ILoggable
    {
        /// <summary>
        /// Defaults for a new row: a new GUID string as key, the server's local clock as
        /// INSERIDAEM, and zero for NUMERORETIRADA. The dto mapping in InserirMensagemInternal
        /// fills in the other fields afterwards.
        /// </summary>
        private FILAMENSAGEM CriarMensagem()
        {
            var entity = new FILAMENSAGEM
            {
                ID = Guid.NewGuid().ToString(),
                INSERIDAEM = DateTime.Now,
                NUMERORETIRADA = 0
            };

            return entity;
        }

        private void ValidarMensagem(FILAMENSAGEM fila)
        {
            if (string.IsNullOrEmpty(fila.NOME))
            {
                throw new Exception(FilaMensagemServiceRes.NecessarioInformarNomeFila);
            }

            if (string.IsNullOrEmpty(fila.MENSAGEM))
            {
                throw new Exception(FilaMensagemServiceRes.NecessarioInformarMensagemFila);
            }

            if (string.IsNullOrEmpty(fila.TAG))
            {
                throw new Exception(FilaMensagemServiceRes.NecessarioInformarTagFila);
            }
        }

        /// <summary>
        /// Fills only Tag and Nome, so Mensagem keeps its default until the caller sets it.
        /// </summary>
        public NovaMensagemDto CriarDto(string fila, string tag)
        {
            return new NovaMensagemDto()
            {
                Tag = tag,
                Nome = fila
            };
        }

        /// <summary>
        /// Shared by both InserirMensagem overloads. The dto is checked before mapping, and the
        /// entity is checked again after Map, so a failure at either point throws out to the
        /// caller's catch blocks and nothing is added.
        /// </summary>
        private void InserirMensagemInternal(NovaMensagemDto dto)
        {
            dto.GetValidationResponse().ThrowWhenFalse();

            // The defaults are created first so that Map can overwrite or add fields on top of
            // them.
            var entity = CriarMensagem();
            dto.Map(entity);

            entity.GetValidationResponse().ThrowWhenFalse();

            Options.Unit.FilaMensagem.Add(entity);
        }

        /// <summary>
        /// The catch order goes from most to least specific. A ResponseException hands back the
        /// response it carries, a DataException goes through DbErrorHandler, and anything else is
        /// wrapped as a failed ExecutionResponse.
        /// </summary>
        public IExecutionResponse InserirMensagem(NovaMensagemDto dto)
        {
            IExecutionResponse response;

            try
            {
                InserirMensagemInternal(dto);

                response = new ExecutionResponse(true, FilaMensagemServiceRes.MensagemSalvaComSucesso);
            }
            catch (ResponseException e)
            {
                Logger?.WriteException(e);

                response = e.Response;
            }
            catch (System.Data.DataException e)
            {
                Logger?.WriteException(e);

                response = DbErrorHandler.HandleException(e);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new ExecutionResponse(e);
            }

            return response;
        }

        /// <summary>
        /// Same flow as the dto overload, but the payload is any object, which Json.NET serializes
        /// with default settings. A null elto becomes the text "null".
        /// </summary>
        public IExecutionResponse InserirMensagem<T>(string tag, string nome, T elto)
        {
            IExecutionResponse response;
            try
            {
                // The dto is built inside the try, so a serialization error is also turned into an
                // error response rather than thrown.
                var dto = new NovaMensagemDto()
                {
                    Tag = tag,
                    Nome = nome,
                    Mensagem = JsonConvert.SerializeObject(elto)
                };

                InserirMensagemInternal(dto);

                response = new ExecutionResponse(true, FilaMensagemServiceRes.MensagemSalvaComSucesso);
            }
            catch (ResponseException e)
            {
                Logger?.WriteException(e);

                response = e.Response;
            }
            catch (System.Data.DataException e)
            {
                Logger?.WriteException(e);

                response = DbErrorHandler.HandleException(e);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new ExecutionResponse(e);
            }

            return response;
        }

        #region Pesquisa

        /// <summary>
        /// Turns one filter into a conjunction of its criteria. For example, Tag "x" and Filas
        /// ["a","b"] give TAG == "x" AND NOME in (a, b). Criteria left null are skipped, and a
        /// filter that sets none returns null.
        /// </summary>
        private System.Linq.Expressions.Expression<Func<FILAMENSAGEM, bool>> CriarParametrosPesquisaInternal(FiltroTipoMensagem filtro)
        {
            // The lambdas capture filtro, so its values are read when the query is translated, not
            // when this method runs.
            System.Linq.Expressions.Expression<Func<FILAMENSAGEM, bool>> parametros = null;

            if (filtro.Periodo.Inicio != null)
            {
                parametros = parametros.And(r => r.INSERIDAEM >= filtro.Periodo.Inicio);
            }

            if (filtro.Periodo.Termino != null)
            {
                parametros = parametros.And(r => r.INSERIDAEM <= filtro.Periodo.Termino);
            }

            if (filtro.Tag != null)
            {
                parametros = parametros.And(r => r.TAG == filtro.Tag);
            }

            if (filtro.Filas != null)
            {
                parametros = parametros.And(r => filtro.Filas.Contains(r.NOME));
            }

            // Only the two listed expiration kinds add a condition; any other value leaves
            // expiration unfiltered.
            switch (filtro.Expiracao)
            {
                case TiposExpiracao.SemExpiracao:
                    parametros = parametros.And(r => r.EXPIRAEM == null);
                    break;

                case TiposExpiracao.ComExpiracao:
                    parametros = parametros.And(r => r.EXPIRAEM != null);
                    break;
            }

            return parametros;
        }

        /// <summary>
        /// Conditions inside a filter are AND-ed, and the filters in the list are OR-ed together.
        /// For example, filters {Tag "x"} and {Filas ["q"]} return rows with tag x or queue q,
        /// oldest first.
        /// </summary>
        public ListResponse<MensagemInfo> Pesquisar(PesquisaPeriodoParam param)
        {
            ListResponse<MensagemInfo> response;
            try
            {
                var repoParam = new EFSelectParam<FILAMENSAGEM>()
                {
                    Order = r => r.OrderBy(s => s.INSERIDAEM)
                };

                foreach (var f in param.Filtros)
                {
                    var parametros = CriarParametrosPesquisaInternal(f);

                    repoParam.Filter = repoParam.Filter.Or(parametros);
                }

                var l = Options.Unit.FilaMensagem.Select(repoParam);
                // A null result from Select is treated as an empty list, so the response then
                // carries zero items.
                var db = l ?? new List<FILAMENSAGEM>();
                var elts = new List<MensagemInfo>();
                foreach (var entity in db)
                {
                    var elt = entity.Map();

                    elts.Add(elt);
                }

                response = new ListResponse<MensagemInfo>(elts);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);

                response = e.Response.ToListResponse<MensagemInfo>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new ListResponse<MensagemInfo>(e);
            }
            return response;
        }

        /// <summary>
        /// Unlike Pesquisar, there is a single filter here. Tag, queue membership and the period
        /// start are always part of it, while the period end and the expiration kind are added only
        /// when given.
        /// </summary>
        public ListResponse<MensagemInfo> PesquisarFila(PesquisaFilaParam param)
        {
            ListResponse<MensagemInfo> response;
            try
            {
                // Results are in ascending INSERIDAEM order, so the oldest matching message comes
                // first.
                var repoParam = new EFSelectParam<FILAMENSAGEM>()
                {
                    Order = r => r.OrderBy(s => s.INSERIDAEM),
                    Filter = r => r.TAG == param.Tag && param.Filas.Contains(r.NOME)
                                          && r.INSERIDAEM >= param.Periodo.Inicio
                };

                if (param.Periodo.Termino != null)
                {
                    repoParam.Filter = repoParam.Filter.And(r => r.INSERIDAEM <= param.Periodo.Termino);
                }

                // Matches the switch in CriarParametrosPesquisaInternal: other TiposExpiracao
                // values add nothing.
                switch (param.Expiracao)
                {
                    case TiposExpiracao.SemExpiracao:
                        repoParam.Filter = repoParam.Filter.And(r => r.EXPIRAEM == null);
                        break;

                    case TiposExpiracao.ComExpiracao:
                        repoParam.Filter = repoParam.Filter.And(r => r.EXPIRAEM != null);
                        break;
                }

                var l = Options.Unit.FilaMensagem.Select(repoParam);
                var db = l ?? new List<FILAMENSAGEM>();
                var elts = new List<MensagemInfo>();
                foreach (var entity in db)
                {
                    var elt = entity.Map();

                    elts.Add(elt);
                }

                response = new ListResponse<MensagemInfo>(elts);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);

                response = e.Response.ToListResponse<MensagemInfo>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new ListResponse<MensagemInfo>(e);
            }
            return response;
        }

        /// <summary>
        /// Newest first. Tag is an exact match and Mensagem a substring match inside the message
        /// text, and each applies only when it is non-empty.
        /// </summary>
        public ListResponse<MensagemInfo> ListarFila(ListagemFilaParam param)
        {
            ListResponse<MensagemInfo> response;
            try
            {
                var repoParam = new EFSelectParam<FILAMENSAGEM>()
                {
                    Order = r => r.OrderByDescending(s => s.INSERIDAEM),
                };

                if (!string.IsNullOrEmpty(param.Tag))
                {
                    // Plain assignment here, then And for the text condition, so a tag plus text
                    // gives TAG == tag AND MENSAGEM contains text.
                    repoParam.Filter = r => r.TAG == param.Tag;
                }

                if (!string.IsNullOrEmpty(param.Mensagem))
                {
                    repoParam.Filter = repoParam.Filter.And(r => r.MENSAGEM.Contains(param.Mensagem));
                }

                var l = Options.Unit.FilaMensagem.Select(repoParam);
                var elts = new List<MensagemInfo>();
                foreach (var entity in l)
                {
                    var elt = entity.Map();

                    elts.Add(elt);
                }

                response = new ListResponse<MensagemInfo>(elts);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);

                response = e.Response.ToListResponse<MensagemInfo>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new ListResponse<MensagemInfo>(e);
            }
            return response;
        }

        public SingleResponse<MensagemInfo> SelecionarPrimeira(string tag)
        {
            SingleResponse<MensagemInfo> response;
            try
            {
                var repoParam = new EFSelectParam<FILAMENSAGEM>()
                {
                    Order = r => r.OrderBy(s => s.INSERIDAEM),
                    Filter = r => r.TAG == tag && r.EXPIRAEM == null
                };

                // Oldest message for the tag by INSERIDAEM. Expired messages are excluded
                // here, as in VerificarExistencia and ContarExistencia.
                var entity = Options.Unit.FilaMensagem.FindFirst(repoParam);

                MensagemInfo elt = null;

                // When no live message matches, the response carries a null MensagemInfo instead
                // of an error.
                if (entity != null)
                {
                    elt = entity.Map();
                }

                response = new SingleResponse<MensagemInfo>(elt);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);

                response = e.Response.ToSingleResponse<MensagemInfo>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new SingleResponse<MensagemInfo>(e);
            }
            return response;
        }

        /// <summary>
        /// True when at least one unexpired row has this exact tag and name. ContarExistencia
        /// applies the same filter but returns how many.
        /// </summary>
        public SingleResponse<bool?> VerificarExistencia(string tag, string nome)
        {
            SingleResponse<bool?> response;
            try
            {
                var repoParam = new EFFilterParam<FILAMENSAGEM>()
                {
                    Filter = r => r.TAG == tag && r.NOME == nome && r.EXPIRAEM == null
                };

                var existe = Options.Unit.FilaMensagem.Exists(repoParam);

                response = new SingleResponse<bool?>(existe);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);

                response = e.Response.ToSingleResponse<bool?>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new SingleResponse<bool?>(e);
            }
            return response;
        }

        /// <summary>
        /// The count uses the same unexpired tag-and-name filter as VerificarExistencia, so a
        /// result of 0 corresponds to false there.
        /// </summary>
        public SingleResponse<int?> ContarExistencia(string tag, string nome)
        {
            SingleResponse<int?> response;
            try
            {
                var repoParam = new EFFilterParam<FILAMENSAGEM>()
                {
                    Filter = r => r.TAG == tag && r.NOME == nome && r.EXPIRAEM == null
                };

                var quant = Options.Unit.FilaMensagem.Count(repoParam);

                response = new SingleResponse<int?>(quant);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);

                response = e.Response.ToSingleResponse<int?>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new SingleResponse<int?>(e);
            }
            return response;
        }

        /// <summary>
        /// The not-found case is caught on its own and logged with just its message. Any other
        /// failure is logged in full and reported with the ErroAoExcluir text.
        /// </summary>
        public IExecutionResponse Excluir(string id)
        {
            IExecutionResponse response;
            try
            {
                var entity = Options.Unit.FilaMensagem.Find(id);

                if (entity == null)
                {
                    DBKeyNotFoundException.Throw("FilaMensagem", id);
                }

                // The row's content is written to the log before Remove, so a record of the
                // deleted message remains after it is gone.
                var log = $"{entity.TAG} - {entity.NOME} - {entity.INSERIDAEM} - '{entity.MENSAGEM}' - '{entity.EXPIRAEM}' - '{entity.OBSERVACAO}'";

                Logger?.WriteInfo(log);

                Options.Unit.FilaMensagem.Remove(id);

                response = new ExecutionResponse(true, PadraoRes.ExcluidoComSucesso);
            }
            catch (DBKeyNotFoundException e)
            {
                Logger?.WriteError(e.Message);

                response = new ExecutionResponse(e);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new ExecutionResponse(e, PadraoRes.ErroAoExcluir);
            }
            return response;
        }

        /// <summary>
        /// Adds qtd to NUMERORETIRADA and floors the result at zero, or resets it to zero when qtd
        /// is null. For example, 3 + 2 gives 5, 3 + (-5) gives -2, which becomes 0, and null gives
        /// 0.
        /// </summary>
        private void AjustarRetirada(string id, int? qtd)
        {
            var entity = Options.Unit.FilaMensagem.Find(id);

            if (entity == null)
            {
                DBKeyNotFoundException.Throw("FilaMensagem", id);
            }

            var retirada = entity.NUMERORETIRADA;
            if(qtd != null)
            {
                retirada = retirada + qtd.Value;
                if(retirada < 0)
                {
                    retirada = 0;
                }    
            }
            else
            {
                retirada = 0;
            }

            entity.NUMERORETIRADA = retirada;

            // Clearing EXPIRAEM makes the row live again for SelecionarPrimeira,
            // VerificarExistencia and ContarExistencia, and its old note is dropped along with it.
            entity.EXPIRAEM = null;
            entity.OBSERVACAO = null;

            Options.Unit.FilaMensagem.Modify(entity);
        }

        /// <summary>
        /// Calls AjustarRetirada with null, so the counter goes back to 0 and any expiration and
        /// note are cleared.
        /// </summary>
        public IExecutionResponse Reiniciar(string id)
        {
            try
            {
                AjustarRetirada(id, null);

                return new ExecutionResponse();
            }
            catch (DBKeyNotFoundException e)
            {
                Logger?.WriteError(e.Message);

                return new ExecutionResponse(e);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                return new ExecutionResponse(e, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Marks the row as expired, which hides it from the unexpired lookups, and can also record
        /// a note about why.
        /// </summary>
        public IExecutionResponse Expirar(string id, string observacao)
        {
            IExecutionResponse response;
            try
            {
                var entity = Options.Unit.FilaMensagem.Find(id);

                if (entity == null)
                {
                    DBKeyNotFoundException.Throw("FilaMensagem", id);
                }

                // The timestamp comes from the command unit's ObterDataHora, not from DateTime.Now
                // as at insertion.
                entity.EXPIRAEM = Options.CmdUnit.DbCmd.ObterDataHora();

                // A null observacao leaves the existing note unchanged. Otherwise the new text is
                // appended in parentheses to a non-empty note, so "abc" plus "x" gives "abc(x)",
                // and in either case the result passes through LadoEsquerdo(255).
                if (observacao != null)
                {
                    if (!string.IsNullOrEmpty(entity.OBSERVACAO))
                    {
                        entity.OBSERVACAO = (entity.OBSERVACAO + "(" + observacao + ")").LadoEsquerdo(255);
                    }
                    else
                    {
                        entity.OBSERVACAO = observacao.LadoEsquerdo(255);
                    }
                }

                Options.Unit.FilaMensagem.Modify(entity);

                response = new ExecutionResponse();
            }
            catch (DBKeyNotFoundException e)
            {
                Logger?.WriteError(e.Message);

                response = new ExecutionResponse(e);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);

                response = new ExecutionResponse(e, PadraoRes.ErroAoSalvar);
            }
            return response;
        }
        #endregion Pesquisa
    }
}
