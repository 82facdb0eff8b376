/*
 * Reads and maintains per-client CRM records (CRMCLIENTE with its CLIENTE) for segment-based
 * messaging: it lists and counts clients matching a configured segment, finds clients by message
 * or order dates, and does simple CRUD. Every query starts from CriarSelParam, which eagerly loads
 * CLIENTE, and the segment queries add the expression built by CriarFiltroSegmentoInternal. The
 * Atualizar* methods upsert a record keyed by client code, so the last message, last order and
 * message block are tracked even for clients who had no CRM row yet. Each public method catches
 * exceptions, logs them through the optional Logger and returns a failed response instead of
 * throwing.
 */
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.Services.V20.Crm.Mappers;
using Consumer.ServiceAbstractions.Services.Crm;
using Consumer.ServiceAbstractions.Services.Crm.Clientes;
using Consumer.ServiceAbstractions.Services.Crm.Filas;
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Resources.Services;
using GeneralExtensions = Consumer.Services.GeneralExtensions;
using System.Linq.Expressions;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Crm
{
    public class CrmClienteService : ServiceUnit, ICrmClienteService
    {
        #region Métodos auxiliares

        /// <summary>
        /// Builds the shared query settings: default order by CODIGO and an include of CLIENTE,
        /// which the filters and MapperCliente read (phones, DATADELETE, DATAINSERT, NOME); callers
        /// may replace Filter and Order afterwards.
        /// </summary>
        private static EFSelectParam<CALVONO.Consumer.Data.Entities.CRMCLIENTE> CriarSelParam()
        {
            return new EFSelectParam<CALVONO.Consumer.Data.Entities.CRMCLIENTE>()
            {
                Order = r => r.OrderBy(s => s.CODIGO),
                SelectOptions =
                {
                    Includes = { r => r.CLIENTE }
                }
            };
        }

        /// <summary>
        /// Starts from the base conditions every segment shares (not blocked for messages, client
        /// not deleted, at least one of the main or mobile phone non-null and not in
        /// fonesinvalidos), then ANDs one extra condition per config row of the segment.
        /// </summary>
        private Expression<Func<CALVONO.Consumer.Data.Entities.CRMCLIENTE, bool>> CriarFiltroSegmentoInternal(short codSegmento)
        {
            var fonesinvalidos = new string[] { "" };
            Expression<Func<CALVONO.Consumer.Data.Entities.CRMCLIENTE, bool>> filtro = r => r.BLOQUEIOMENSAGEMEM == null &&
                                                                                        r.CLIENTE.DATADELETE == null &&
                                                                                        (r.CLIENTE.FONEPRINCIPAL != null && !fonesinvalidos.Contains(r.CLIENTE.FONEPRINCIPAL) ||
                                                                                         r.CLIENTE.FONECELULAR != null && !fonesinvalidos.Contains(r.CLIENTE.FONECELULAR));

            // Each config row carries PARAMETRO, OPERADOR and VALOR; a segment with no rows yields
            // only the base conditions.
            var segmentos = Options.Unit.CrmSegmentoConfig.SelecionarPorSegmento(codSegmento);
            foreach (var segmento in segmentos)
            {
                Consumer.Abstractions.Data.Filters.FilterOperators operador;
                // Rows whose OPERADOR text is not a FilterOperators name are skipped, so they add
                // no condition instead of failing the query.
                if (!Enum.TryParse(segmento.OPERADOR, out operador)) continue;

                // A VALOR that does not parse as an integer counts as 0, so the row still applies
                // with a zero threshold.
                var valorNumero = segmento.VALOR.ToInt32OrNull() ?? 0;
                if (segmento.PARAMETRO == CrmSegmentoVariaveis.DiasUltimoPedido)
                {
                    // Turns a day count into a cutoff date: with VALOR "30", valorData is now
                    // minus 30 days, and Equal keeps clients whose last order was on or before
                    // that date, i.e. at least 30 days ago.
                    var valorData = DateTime.Now.AddDays((valorNumero * -1));

                    // LessThan ignores valorData and keeps only clients with no recorded order;
                    // any operator not listed here adds nothing for this parameter.
                    if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Equal)
                        filtro = filtro.And(r => r.ULTIMOPEDIDOEM <= valorData);
                    else if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Different)
                        filtro = filtro.And(r => r.ULTIMOPEDIDOEM >= valorData);
                    else if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.LessThan)
                        filtro = filtro.And(r => r.ULTIMOPEDIDOEM == null);
                }
                else if (segmento.PARAMETRO == CrmSegmentoVariaveis.ValorTicketMedio)
                {
                    // Equal acts as "at least" and Different as "at most" against the threshold;
                    // for example VALOR "100" with Equal keeps VALORTICKETMEDIO of 100 or more.
                    if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Equal)
                        filtro = filtro.And(r => r.VALORTICKETMEDIO >= valorNumero);
                    else if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Different)
                        filtro = filtro.And(r => r.VALORTICKETMEDIO <= valorNumero);
                }
                else if (segmento.PARAMETRO == CrmSegmentoVariaveis.QuantidadePedidos)
                {
                    // Same threshold pattern as the ticket average, applied to the order count.
                    if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Equal)
                        filtro = filtro.And(r => r.QUANTIDADEPEDIDO >= valorNumero);
                    else if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Different)
                        filtro = filtro.And(r => r.QUANTIDADEPEDIDO <= valorNumero);
                }
                else if (segmento.PARAMETRO == CrmSegmentoVariaveis.MediaDiasEntrePedidos)
                {
                    // Same threshold pattern, applied to the average number of days between
                    // orders.
                    if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Equal)
                        filtro = filtro.And(r => r.MEDIADIASENTREPEDIDO >= valorNumero);
                    else if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Different)
                        filtro = filtro.And(r => r.MEDIADIASENTREPEDIDO <= valorNumero);
                }
                else if (segmento.PARAMETRO == CrmSegmentoVariaveis.CadastroUltimosDias)
                {
                    // Like the last-order case but on the client's insert date: Equal keeps
                    // clients registered at or before the cutoff, Different those registered on or
                    // after it.
                    var valorData = DateTime.Now.AddDays(-Convert.ToInt32(valorNumero));
                    if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Equal)
                        filtro = filtro.And(r => r.CLIENTE.DATAINSERT <= valorData);
                    else if (operador == Consumer.Abstractions.Data.Filters.FilterOperators.Different)
                        filtro = filtro.And(r => r.CLIENTE.DATAINSERT >= valorData);
                }
            }

            // All conditions are combined with And, so a client must satisfy every config row of
            // the segment.
            return filtro;
        }

        /// <summary>
        /// Returns the main phone if ValidarCelular accepts it, otherwise the mobile phone if
        /// accepted, otherwise null; the main phone takes priority when both qualify.
        /// </summary>
        private String RetonarTelefoneCelular(string fonePrincipal, string foneCelular)
        {
            String telefone = null;
            if (fonePrincipal.ValidarCelular())
                telefone = fonePrincipal;
            else if (foneCelular.ValidarCelular())
                telefone = foneCelular;
            return telefone;
        }

        #endregion

        #region Implementações

        /// <summary>
        /// Lists the clients of a segment with a contact phone attached, sorted by client name and
        /// then code.
        /// </summary>
        public ListResponse<CrmClienteModel> Pesquisar(PesquisaClienteCrmParam param)
        {
            try
            {
                //Realiza pesquisa
                var selparam = CriarSelParam();
                // The segment filter already demands a usable phone, so most rows reach the loop
                // with at least one phone set.
                selparam.Filter = CriarFiltroSegmentoInternal(param.CodigoSegmento);
                // Replaces the default CODIGO order from CriarSelParam.
                selparam.Order = r => r.OrderBy(s => s.CLIENTE.NOME).ThenBy(s => s.CODIGO);

                var lista = Options.Unit.CrmCliente.Select(selparam);
                var result = new List<CrmClienteModel>();
                foreach (var item in lista)
                {
                    // Prefers the mobile phone whenever it is non-empty and falls back to the main
                    // phone otherwise.
                    var telefone = !string.IsNullOrEmpty(item.CLIENTE.FONECELULAR) ? item.CLIENTE.FONECELULAR : item.CLIENTE.FONEPRINCIPAL;
                    // Rows whose chosen phone is null are dropped here, so the list can be shorter
                    // than the count from ContarPorSegmento for the same segment.
                    if (telefone == null) continue;

                    var dto = MapperCliente.Map(item);
                    dto.Telefone = telefone;
                    result.Add(dto);
                }

                //Retorna
                return new ListResponse<CrmClienteModel>(result);
            }
            catch (ResponseException exc)
            {
                // ResponseException already carries a response, which is passed on as the list
                // result; other exceptions are wrapped in a failed list response.
                Logger?.WriteException(exc);
                return exc.Response.ToListResponse<CrmClienteModel>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new ListResponse<CrmClienteModel>(exc);
            }
        }

        /// <summary>
        /// Finds clients who got a message inside the period and have not ordered since the period
        /// began, e.g. for follow-up of unanswered messages.
        /// </summary>
        public ListResponse<CrmClienteModel> PesquisarMensagensSemPedido(Intervalo<DateTime> intervalo)
        {
            try
            {
                //Realiza pesquisa
                var selparam = CriarSelParam();
                // The period is open at the start and closed at the end: a message exactly at
                // Inicio is excluded, one exactly at Termino is included; a client who never
                // ordered still qualifies.
                selparam.Filter = r => r.BLOQUEIOMENSAGEMEM == null &&
                                       r.CLIENTE.DATADELETE == null &&
                                       r.ULTIMAMENSAGEMEM > intervalo.Inicio &&
                                       r.ULTIMAMENSAGEMEM <= intervalo.Termino &&
                                       (r.ULTIMOPEDIDOEM < intervalo.Inicio || r.ULTIMOPEDIDOEM == null);

                var lista = Options.Unit.CrmCliente.Select(selparam);
                var result = new List<CrmClienteModel>();
                foreach (var item in lista)
                {
                    var dto = MapperCliente.Map(item);
                    result.Add(dto);
                }

                //Retorna
                return new ListResponse<CrmClienteModel>(result);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteException(exc);
                return exc.Response.ToListResponse<CrmClienteModel>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new ListResponse<CrmClienteModel>(exc);
            }
        }

        /// <summary>
        /// Finds clients whose most recent order date falls in the period (after Inicio, up to and
        /// including Termino), skipping clients blocked from messages.
        /// </summary>
        public ListResponse<CrmClienteModel> PesquisarPedidosFinalizados(Intervalo<DateTime> intervalo)
        {
            try
            {
                //Realiza pesquisa
                var selparam = CriarSelParam();
                selparam.Filter = r => r.BLOQUEIOMENSAGEMEM == null &&
                                       r.ULTIMOPEDIDOEM > intervalo.Inicio &&
                                       r.ULTIMOPEDIDOEM <= intervalo.Termino;

                var lista = Options.Unit.CrmCliente.Select(selparam);
                var result = new List<CrmClienteModel>();
                foreach (var item in lista)
                {
                    var dto = MapperCliente.Map(item);
                    result.Add(dto);
                }

                //Retorna
                return new ListResponse<CrmClienteModel>(result);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteException(exc);
                return exc.Response.ToListResponse<CrmClienteModel>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new ListResponse<CrmClienteModel>(exc);
            }
        }

        /// <summary>
        /// Counts the same set that Pesquisar queries, before its phone check; the enum value is
        /// cast to the short code that the segment config lookup expects.
        /// </summary>
        public SingleResponse<int?> ContarPorSegmento(CrmSegmentos segmento)
        {
            try
            {
                var param = CriarSelParam();
                param.Filter = CriarFiltroSegmentoInternal((Int16)segmento);

                return new SingleResponse<int?>(Options.Unit.CrmCliente.Count(param));
            }
            catch (ResponseException exc)
            {
                Logger?.WriteException(exc);
                return exc.Response.ToSingleResponse<int?>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<int?>(exc);
            }
        }

        /// <summary>
        /// A missing record is not an error: the response succeeds with a null payload.
        /// </summary>
        public SingleResponse<CrmClienteDto> Selecionar(int codCliente)
        {
            CrmClienteDto result = null;
            try
            {
                var entity = Options.Unit.CrmCliente.Find(codCliente);
                if (entity != null)
                    result = MapperCliente.MapDto(entity);
                return new SingleResponse<CrmClienteDto>(result);
            }
            catch (ResponseException exc)
            {
                Logger?.WriteException(exc);
                return exc.Response.ToSingleResponse<CrmClienteDto>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<CrmClienteDto>(exc);
            }
        }

        /// <summary>
        /// Creates or updates a record from the DTO and returns its code.
        /// </summary>
        public SingleResponse<int?> Salvar(CrmClienteDto dto)
        {
            try
            {
                // The DTO is validated before any database access, and the entity is validated
                // again after mapping so rules on both sides apply before Add or Modify.
                dto.GetValidationResponse().ThrowWhenFalse();
                var entity = (dto.Novo)
                    ? new CALVONO.Consumer.Data.Entities.CRMCLIENTE()
                    : Options.Unit.CrmCliente.Find(dto.Codigo, true);
                MapperCliente.Map(dto, entity);

                entity.GetValidationResponse().ThrowWhenFalse();
                int? codigo;
                // A new record takes the code returned by Add; an existing one keeps its own
                // CODIGO.
                if (dto.Novo)
                    codigo = Options.Unit.CrmCliente.Add(entity);
                else
                {
                    Options.Unit.CrmCliente.Modify(entity);
                    codigo = entity.CODIGO;
                }
                return new SingleResponse<int?>(codigo);
            }
            catch (ResponseException rex)
            {
                // Validation failures are logged as a response and returned as they are; any other
                // exception is logged and replaced by the generic save-error message.
                Logger?.WriteResponse(rex.Response);
                return rex.Response.ToSingleResponse<int?>();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<int?>(false, PadraoRes.ErroAoSalvar);
            }
        }

        public IExecutionResponse Excluir(int codCliente)
        {
            try
            {
                // A missing record raises RuleValidationException, which the catch below turns
                // into the generic save-error response rather than the not-found text.
                if (Options.Unit.CrmCliente.Find(codCliente, true) == null)
                    throw new RuleValidationException(String.Format(PadraoRes.NaoLocalizado, codCliente));

                Options.Unit.CrmCliente.Remove(codCliente);
                return new ExecutionResponse();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<Int16?>(false, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Records that a message was sent to a client, creating the CRM record when none exists.
        /// </summary>
        public IExecutionResponse AtualizarMensagem(int codCliente, InfoCrmNovaMensagem fila)
        {
            try
            {
                //Busca nos registros atuais
                bool novo = false;
                var entity = Options.Unit.CrmCliente.Find(codCliente);
                if (entity == null)
                {
                    novo = true;
                    entity = new CRMCLIENTE() { CODIGO = codCliente };
                }

                //Realiza atualização
                entity.ATUALIZADOEM = Options.CmdUnit.DbCmd.ObterDataHora();
                // The last-message date only moves forward: if 10:00 is stored and a message sent
                // at 09:00 arrives, 10:00 is kept, so out-of-order queue items cannot move it
                // back.
                if (entity.ULTIMAMENSAGEMEM == null || entity.ULTIMAMENSAGEMEM < fila.EnviadaEm)
                    entity.ULTIMAMENSAGEMEM = fila.EnviadaEm;

                // Add for records built above, Modify for loaded ones; the novo flag keeps the two
                // paths apart.
                if (novo)
                    Options.Unit.CrmCliente.Add(entity);
                else
                    Options.Unit.CrmCliente.Modify(entity);

                return new ExecutionResponse();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<Int16?>(false, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Updates a client's last-order date from an order, keyed by the order's client contact
        /// code.
        /// </summary>
        public IExecutionResponse AtualizarPedido(InfoCrmNovoPedido fila)
        {
            try
            {
                //Busca nos registros atuais
                var pedido = Options.Unit.Pedido.Find(fila.CodigoPedido);
                // An unknown order throws and is returned as the generic save-error response by
                // the catch below.
                if (pedido == null) throw new DBKeyNotFoundException(fila.CodigoPedido);

                // Orders without a client contact are not an error: they return a success response
                // with an explanatory message and write nothing.
                if (!pedido.CODIGOCONTATOCLIENTE.HasValue)
                    return new ExecutionResponse(true, $"Pedido {pedido.CODIGO} não possui cliente.");

                bool novo = false;
                var entity = Options.Unit.CrmCliente.Find(pedido.CODIGOCONTATOCLIENTE.Value);
                if (entity == null)
                {
                    novo = true;
                    entity = new CRMCLIENTE() { CODIGO = pedido.CODIGOCONTATOCLIENTE.Value };
                }

                //Realiza atualização
                entity.ATUALIZADOEM = Options.CmdUnit.DbCmd.ObterDataHora();
                // As with messages, the last-order date only advances, using the order's opening
                // date.
                if (entity.ULTIMOPEDIDOEM == null || entity.ULTIMOPEDIDOEM < pedido.DATAABERTURA)
                    entity.ULTIMOPEDIDOEM = pedido.DATAABERTURA;

                if (novo)
                    Options.Unit.CrmCliente.Add(entity);
                else
                    Options.Unit.CrmCliente.Modify(entity);

                return new ExecutionResponse();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<Int16?>(false, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Turns message sending on or off for a client; the block date set here is the field the
        /// segment and message filters check for null.
        /// </summary>
        public IExecutionResponse AtualizarEnvioMensagem(int codCliente, Boolean permitir)
        {
            try
            {
                bool novo = false;
                var entity = Options.Unit.CrmCliente.Find(codCliente);
                if (entity == null)
                {
                    novo = true;
                    entity = new CRMCLIENTE() { CODIGO = codCliente };
                }

                // Blocking again overwrites an earlier block date with the current time; allowing
                // clears it.
                if (!permitir)
                    entity.BLOQUEIOMENSAGEMEM = Options.CmdUnit.DbCmd.ObterDataHora();
                else
                    entity.BLOQUEIOMENSAGEMEM = null;

                if (novo)
                    Options.Unit.CrmCliente.Add(entity);
                else
                    Options.Unit.CrmCliente.Modify(entity);
                return new ExecutionResponse();
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                return new SingleResponse<Int16?>(false, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// A client with no CRM record is treated as allowed; only a record with a block date
        /// returns false.
        /// </summary>
        public SingleResponse<Boolean?> PermiteEnviarMensagem(int codCliente)
        {
            try
            {
                Boolean result = false;
                var cliente = Options.Unit.CrmCliente.Find(codCliente);
                if (cliente == null || cliente.BLOQUEIOMENSAGEMEM == null)
                    result = true;

                return new SingleResponse<Boolean?>(result);
            }
            catch (Exception exc)
            {
                Logger?.WriteException(exc);
                // On failure the response carries the exception together with the generic
                // save-error message, not a false payload.
                return new SingleResponse<Boolean?>(exc, PadraoRes.ErroAoSalvar);
            }
        }

        #endregion
    }
}
