/*
 * Manages the weekday time windows of an agenda: it lists the ones not soft-deleted for an agenda,
 * fetches one, inserts or updates one, and switches one on or off. Every method goes through the
 * repositories on Options.Unit inside try/catch and returns a response object instead of letting
 * an exception escape. Switching off is a soft delete: the EXCLUIDOEM timestamp is set, the row
 * stays, and ListarDias hides it through its filter.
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
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral
{
    partial class AgendaService
    {
        public ListResponse<AgendaDiaModel> ListarDias(short codAgenda)
        {
            try
            {
                // Rows with EXCLUIDOEM set are left out, and the rest are ordered by weekday and
                // then by start hour, so each day's windows come out in time order.
                var param = new EFSelectParam<AGENDADIA>
                {
                    Filter = r => r.CODIGOAGENDA == codAgenda && r.EXCLUIDOEM == null,
                    Order = r => r.OrderBy(s => s.DIASEMANA).ThenBy(s => s.HORAINICIO)
                };
                var lst = Options.Unit.AgendaDia.Select(param);
                var lstDto = new List<AgendaDiaModel>();
                foreach (var entity in lst)
                {
                    var dto = MapperAgendaDia.Map(entity);
                    lstDto.Add(dto);
                }

                return new ListResponse<AgendaDiaModel>(lstDto);
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a prepared response, so it is logged and
                // converted to the list shape instead of being wrapped as a new error.
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<AgendaDiaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<AgendaDiaModel>(ex);
            }
        }

        public SingleResponse<AgendaDiaDto> SelecionarDia(int codAgendaDia)
        {
            try
            {
                var dia = Options.Unit.AgendaDia.Find(codAgendaDia);
                // An unknown code becomes a validation exception whose message is the not-found
                // resource formatted with the requested code.
                if (dia == null)
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codAgendaDia));
                return new SingleResponse<AgendaDiaDto>(MapperAgendaDia.MapDto(dia));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<AgendaDiaDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<AgendaDiaDto>(ex);
            }
        }

        public SingleResponse<int?> SalvarDia(AgendaDiaDto dto)
        {
            try
            {
                // Validar
                dto.GetValidationResponse().ThrowWhenFalse();

                // Salvar
                int? result;
                // Codigo 0 in the DTO means a new window; any other value loads the stored row so
                // the mapper overwrites its fields.
                var entity = dto.Codigo != 0 ? Options.Unit.AgendaDia.Find(dto.Codigo, true) : new AGENDADIA();
                MapperAgendaDia.Map(dto, entity);

                // Validar Entidade
                entity!.GetValidationResponse().ThrowWhenFalse();

                // A CODIGO still 0 after mapping means insert, and the key returned by Add becomes
                // the result; otherwise the row is updated and its existing code is returned.
                if (entity!.CODIGO == 0)
                {
                    result = Options.Unit.AgendaDia.Add(entity);
                }
                else
                {
                    Options.Unit.AgendaDia.Modify(entity);
                    result = entity.CODIGO;
                }

                return new SingleResponse<int?>(result);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Unexpected failures return only the generic save-error message, without the
                // exception details.
                return new SingleResponse<int?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }
        }

        public IExecutionResponse AlterarStatusDia(int codAgendaDia, bool ativo)
        {
            try
            {
                // Selecionar
                var entity = Options.Unit.AgendaDia.Find(codAgendaDia, true);
                if (entity == null)
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codAgendaDia));

                // Activating clears the deletion stamp; deactivating stamps it with the date and
                // time taken from the database command unit.
                if (ativo)
                    entity.EXCLUIDOEM = null;
                else
                    entity.EXCLUIDOEM = Options.CmdUnit.DbCmd.ObterDataHora();

                Options.Unit.AgendaDia.Modify(entity);

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // The only catch is the general one, so a not-found code is also reported as the
                // generic save error.
                Logger?.WriteException(ex);
                return new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }
        }
    }
}
