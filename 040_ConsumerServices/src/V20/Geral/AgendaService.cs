/*
 * Serves agenda records: it lists agendas that are not soft-deleted as models or as key/value
 * pairs ordered by name, searches them, fetches one, checks name uniqueness, saves, and
 * soft-deletes or restores them. ValidarPeriodo also reads the agenda's weekday windows through
 * the AgendaDia repository, which the other part of this class manages. CriarSelParam supplies the
 * shared name ordering, and each caller adds its own filter. Every method converts exceptions into
 * response objects: a ResponseException is turned into its own response, and any other exception
 * becomes a failure response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.AgendaModels;
using Consumer.Services.V20.Geral.Mappers;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral
{
    public partial class AgendaService : ServiceUnit, IAgendaService
    {
        /// <summary>
        /// Returns a new parameter with name ordering and no filter on each call, so callers can
        /// set Filter without affecting one another.
        /// </summary>
        private static EFSelectParam<AGENDA> CriarSelParam()
        {
            return new EFSelectParam<AGENDA>
            {
                Order = r => r.OrderBy(s => s.NOME)
            };
        }

        public ListResponse<AgendaModel> Listar()
        {
            try
            {
                var param = CriarSelParam();
                param.Filter = r => r.EXCLUIDOEM == null;
                var lst = Options.Unit.Agenda.Select(param);
                var lstDto = new List<AgendaModel>();
                foreach (var entity in lst)
                {
                    var dto = MapperAgenda.Map(entity);
                    lstDto.Add(dto);
                }

                return new ListResponse<AgendaModel>(lstDto);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<AgendaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<AgendaModel>(ex);
            }
        }

        /// <summary>
        /// Uses the same filter and order as Listar, built inline, but maps each agenda to a short
        /// key and string value pair instead of a full model.
        /// </summary>
        public ListResponse<KeyValuePair<short, string>> ListarChaveValor()
        {
            try
            {
                var param = new EFSelectParam<AGENDA>
                {
                    Filter = r => r.EXCLUIDOEM == null,
                    Order = r => r.OrderBy(s => s.NOME)
                };
                var lst = Options.Unit.Agenda.Select(param);
                var dic = new List<KeyValuePair<short, string>>();
                foreach (var entity in lst)
                {
                    var dto = MapperAgenda.MapKV(entity);
                    dic.Add(dto);
                }

                return new ListResponse<KeyValuePair<short, string>>(dic);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<KeyValuePair<short, string>>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<KeyValuePair<short, string>>(ex);
            }
        }

        public ListResponse<AgendaModel> Pesquisar(PesquisaAgendaParam param)
        {
            try
            {
                var paramSel = CriarSelParam();
                // When SomenteAtivas is false, no status condition is set, so soft-deleted agendas
                // are included in the search.
                if (param.SomenteAtivas)
                    paramSel.Filter = r => r.EXCLUIDOEM == null;
                // The name condition is joined with And onto any status filter, and Contains makes
                // it a substring match on NOME.
                if (param.Nome != null)
                    paramSel.Filter = paramSel.Filter.And(r => r.NOME.Contains(param.Nome));
                var lst = Options.Unit.Agenda.Select(paramSel);
                var lstDto = new List<AgendaModel>();
                foreach (var entity in lst)
                {
                    var dto = MapperAgenda.Map(entity);
                    lstDto.Add(dto);
                }

                return new ListResponse<AgendaModel>(lstDto);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<AgendaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<AgendaModel>(ex);
            }
        }

        public SingleResponse<AgendaDto> Selecionar(short codAgenda)
        {
            try
            {
                var agenda = Options.Unit.Agenda.Find(codAgenda);
                if (agenda == null)
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codAgenda));
                return new SingleResponse<AgendaDto>(MapperAgenda.MapDto(agenda));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<AgendaDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<AgendaDto>(ex);
            }
        }

        public SingleResponse<bool> Validar(AgendaDto dto)
        {
            try
            {
                // The agenda's own code is excluded, so saving agenda 5 under its unchanged name
                // "X" finds no conflict unless another row is also named "X". Deleted agendas are
                // not filtered out here, so their names still count as taken.
                var param = new EFFilterParam<AGENDA> { Filter = r => r.CODIGO != dto.Codigo && r.NOME == dto.Nome };
                if (Options.Unit.Agenda.Exists(param))
                    return new SingleResponse<bool>(false, "Não é permitido duas ou mais agendas com o mesmo nome.");
                return new SingleResponse<bool>();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }

        /// <summary>
        /// Name uniqueness is not checked in this method; that check lives in Validar as a separate
        /// call.
        /// </summary>
        public SingleResponse<short?> Salvar(AgendaDto dto)
        {
            try
            {
                // Validar
                dto.GetValidationResponse().ThrowWhenFalse();

                // Salvar
                short? result;
                // Codigo 0 means a new agenda; any other value loads the stored record so that the
                // mapper updates it in place.
                var entity = dto.Codigo != 0 ? Options.Unit.Agenda.Find(dto.Codigo, true) : new AGENDA();
                MapperAgenda.Map(dto, entity);

                // Validar Entidade
                entity!.GetValidationResponse().ThrowWhenFalse();

                // A CODIGO still 0 means insert, and the key from Add is returned; otherwise the
                // record is modified and its existing code is returned.
                if (entity!.CODIGO == 0)
                {
                    result = Options.Unit.Agenda.Add(entity);
                }
                else
                {
                    Options.Unit.Agenda.Modify(entity);
                    result = entity.CODIGO;
                }
                return new SingleResponse<short?>(result);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<short?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Unexpected errors are reduced to the generic save-error message.
                return new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }
        }

        public IExecutionResponse AlterarStatus(short codAgenda, bool ativo)
        {
            try
            {
                // Selecionar
                var entity = Options.Unit.Agenda.Find(codAgenda, true);
                if (entity == null)
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codAgenda));

                // Restoring clears EXCLUIDOEM; deactivating sets it to the date and time obtained
                // through the database command unit, so the timestamp comes from the database
                // rather than from this server's clock.
                if (ativo)
                    entity.EXCLUIDOEM = null;
                else
                    entity.EXCLUIDOEM = Options.CmdUnit.DbCmd.ObterDataHora();

                Options.Unit.Agenda.Modify(entity);

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // Because only the general catch exists, a not-found code ends up here as the
                // generic save error.
                Logger?.WriteException(ex);
                return new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }
        }

        public SingleResponse<bool?> ValidarPeriodo(short codAgenda)
        {
            // Stays false unless a window containing the current moment is found, and is returned
            // as the response value in every non-error path.
            var valida = false;
            try
            {
                // Selecionar
                var entity = Options.Unit.Agenda.Find(codAgenda, true);
                if (entity == null)
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codAgenda));
                // A deleted agenda is not an error: the response is successful with value false
                // and a message saying the agenda was deleted.
                if (entity.EXCLUIDOEM != null)
                    return new SingleResponse<bool?>(true, $"Agenda {codAgenda} excluída.", valida);

                // The current moment comes from the database, and only the windows for its weekday
                // are fetched.
                var agora = Options.CmdUnit.DbCmd.ObterDataHora();
                var agendas = Options.Unit.AgendaDia.SelecionarPorAgenda(codAgenda, agora.DayOfWeek);
                foreach (var agenda in agendas)
                {
                    // HORAINICIO and HORAFIM are used as times of day by adding their ticks to
                    // today's midnight. At 14:30 with a 08:00–18:00 window, the range is today
                    // 08:00 to 18:00, so the check matches. Both bounds are inclusive, and a
                    // window whose end is earlier than its start never matches.
                    var de = agora.Date.AddTicks(agenda.HORAINICIO.Ticks);
                    var ate = agora.Date.AddTicks(agenda.HORAFIM.Ticks);

                    if (agora >= de && agora <= ate)
                    {
                        valida = true;
                        break;
                    }
                }

                string? msg = null;
                if (!valida)
                    msg = $"O momento atual ({agora}) está fora das configurações de envio da agenda {codAgenda}.";

                // The response is successful whether or not a window matched, so callers must read
                // the value; the message is set only when no window matched.
                return new SingleResponse<bool?>(true, msg, valida);
            }
            catch (Exception ex)
            {
                // This also catches the not-found validation exception, which is then returned
                // with the generic period-validation message.
                Logger?.WriteException(ex);
                return new SingleResponse<bool?>(ex, "Ocorreu um erro ao validar o período.");
            }
        }
    }
}
