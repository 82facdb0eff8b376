/*
 * Handles notifications and their per-station reads: inserting a notification, recording that a
 * station has read one, deleting one with its reads, and listing the unexpired notifications a
 * station has not read yet. Public methods wrap private workers or repository calls in
 * Options.Unit. Timestamps come from Options.CmdUnit.DbCmd.ObterDataHora rather than the local
 * clock. A ResponseException is returned as its own response, a DataException goes through
 * DbErrorHandler, and any other exception becomes an error response.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Consumer.Abstractions;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.Db;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.RepositoriesCmd.DbCmd;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.NotificacaoModels;
using Consumer.Services.V20;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;

#endregion

namespace Consumer.Services.V20.Geral
{
    public class NotificacaoService : ServiceUnit, INotificacaoService, ILoggable
    {
        #region Private Methods

        /// <summary>
        /// Validates the incoming info, maps it into a fresh NOTIFICACAO, stamps INSERIDAEM with
        /// database time, and validates the entity again before Add.
        /// </summary>
        private int InserirInternal(NovaNotificacaoInfo dto)
        {
            GeneralExtensions.GetValidationResponse(dto).ThrowWhenFalse();

            NOTIFICACAO entidade = new NOTIFICACAO();

            Mappers.MapperNotificacao.Map(dto, entidade);
            entidade.INSERIDAEM = Options.CmdUnit.DbCmd.ObterDataHora();

            GeneralExtensions.GetValidationResponse(entidade).ThrowWhenFalse();
            return Options.Unit.Notificacao.Add(entidade);
        }

        #endregion

        #region Public Methods

        public IExecutionResponse Inserir(NovaNotificacaoInfo info)
        {
            try
            {
                // The value returned by Add is discarded, so callers only learn of success and get
                // the standard saved message.
                InserirInternal(info);
                return new ExecutionResponse(true, Resources.Services.PadraoRes.SalvoComSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (DataException ex)
            {
                Logger?.WriteException(ex);
                // Data-layer errors are translated by DbErrorHandler rather than wrapped directly.
                return DbErrorHandler.HandleException(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Builds the read record that links notification, station and user, stamped with database
        /// time. MarcarComoLida calls it only after checking that both the notification and the
        /// station exist and that no read is recorded yet for this pair.
        /// </summary>
        private int MarcarLidaInternal(int codNotificacao, LeituraNotificacaoParam param)
        {
            NOTIFICACAOLEITURA entidade = new NOTIFICACAOLEITURA()
            {
                CODIGONOTIFICACAO = codNotificacao,
                CODIGOESTACAO = param.CodigoEstacao,
                CODIGOUSUARIO = param.CodigoUsuario,
            };

            entidade.INSERIDAEM = Options.CmdUnit.DbCmd.ObterDataHora();

            GeneralExtensions.GetValidationResponse(entidade).ThrowWhenFalse();
            return Options.Unit.NotificacaoLeitura.Add(entidade);
        }

        /// <summary>
        /// Records a read for one station after confirming that the notification and the station
        /// both exist. A second call for the same notification and station finds the existing read
        /// and returns success with an "already read" message, inserting nothing. Example: after
        /// station 5 reads notification 12, marking 12 for station 5 again adds nothing, while
        /// station 7 still gets its own row.
        /// </summary>
        public IExecutionResponse MarcarComoLida(int codNotificacao, LeituraNotificacaoParam param)
        {
            IExecutionResponse response;
            try
            {
                NOTIFICACAO notificacao = Options.Unit.Notificacao.Find(codNotificacao, false);
                if (notificacao == null)
                {
                    // A missing notification or station stops the method with
                    // DBKeyNotFoundException carrying the missing code.
                    throw new DBKeyNotFoundException(codNotificacao);
                }

                ESTACAO estacao = Options.Unit.Estacao.Find(param.CodigoEstacao, false);
                if (estacao == null)
                {
                    throw new DBKeyNotFoundException(param.CodigoEstacao);
                }

                EFFilterParam<NOTIFICACAOLEITURA> filtro = new EFFilterParam<NOTIFICACAOLEITURA>()
                {
                    Filter = r => r.CODIGONOTIFICACAO == codNotificacao && r.CODIGOESTACAO == param.CodigoEstacao
                };

                if (Options.Unit.NotificacaoLeitura.Exists(filtro))
                {
                    response = new ExecutionResponse(true, "Leitura já realizada para esta estação.");
                    return response;
                }

                MarcarLidaInternal(codNotificacao, param);
                response = new ExecutionResponse(true, Resources.Services.PadraoRes.SalvoComSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (DataException ex)
            {
                Logger?.WriteException(ex);
                response = DbErrorHandler.HandleException(ex);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }
            return response;
        }

        /// <summary>
        /// Removes every read row of the notification before the notification itself, so no read is
        /// left referring to a removed code. Any failure returns the generic delete-error response.
        /// </summary>
        public IExecutionResponse Excluir(int codigo)
        {
            IExecutionResponse response;
            try
            {
                IEnumerable<int> codigosLeitura = Options.Unit.NotificacaoLeitura.ListarCodigosPorNotificacao(codigo);
                foreach (int codigoLeitura in codigosLeitura)
                {
                    Options.Unit.NotificacaoLeitura.Remove(codigoLeitura);
                }

                Options.Unit.Notificacao.Remove(codigo);
                response = new ExecutionResponse(true, Resources.Services.PadraoRes.ExcluidoComSucesso);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex, Resources.Services.PadraoRes.ErroAoExcluir);
            }

            return response;
        }

        /// <summary>
        /// Lists notifications whose EXPIRAEM is at or after the current database time and that
        /// this station has not read, oldest insertion first. Example: a notification expiring
        /// tomorrow and read only by station 2 is listed for station 3 but not for station 2, and
        /// one that expired yesterday is listed for neither.
        /// </summary>
        public ListResponse<NotificacaoInfo> Pesquisar(short codEstacao)
        {
            DateTime agora = Options.CmdUnit.DbCmd.ObterDataHora();

            ListResponse<NotificacaoInfo> response;
            try
            {
                EFSelectParam<NOTIFICACAO> filtro = new EFSelectParam<NOTIFICACAO>()
                {
                    Filter = r =>
                        r.EXPIRAEM >= agora &&
                        (!r.NOTIFICACAOLEITURA.Any() || !r.NOTIFICACAOLEITURA.Any(s => s.CODIGOESTACAO == codEstacao)),
                    Order = r => r.OrderBy(s => s.INSERIDAEM)
                };

                var query = Options.Unit.Notificacao.Select(filtro);

                List<NotificacaoInfo> lista = new List<NotificacaoInfo>();
                NotificacaoInfo item;
                foreach (NOTIFICACAO itemMd in query)
                {
                    // Each entity is mapped one at a time, so the list keeps the INSERIDAEM order
                    // of the query.
                    item = Mappers.MapperNotificacao.Map(itemMd);
                    lista.Add(item);
                }

                response = new ListResponse<NotificacaoInfo>(lista);               
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToListResponse<NotificacaoInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<NotificacaoInfo>(ex);
            }
            return response;
        }

        #endregion
    }
}
