/*
 * Reads, saves and logically deletes cupons and their schedule entries through the Options.Unit
 * repositories, using MapperCupom to convert between entities and models. Every public method
 * works inside a try block and never lets an exception escape: a ResponseException has its
 * response logged and converted, and any other exception is logged and wrapped in a failed
 * response of the method's return type. Both save methods follow the same order. They validate the
 * model, load the existing record or create a new one, map the model onto it, validate the entity,
 * add or modify it, and then reload it to build the result. Deletion is logical: DATADELETE is set
 * to the database server time, and both schedule listings skip rows where it is set.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.CupomModels;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Consumer.Services.V20.Financas
{
    /// <summary>
    /// Holds no state of its own; each call reads and writes through Options.Unit and reports
    /// through Logger.
    /// </summary>
    public class CupomService : ServiceUnit, Consumer.ServiceAbstractions.Services.Cupons.ICupomService
    {

        /// <summary>
        /// Seleciona o registro de cupom pelo código.
        /// </summary>
        /// <param name="codCupom">Código do cupom.</param>
        /// <returns>
        /// Retorna os dados do cupom.
        /// </returns>
        public SingleResponse<CupomModel> Selecionar(int codCupom)
        {
            try
            {
                // The found entity goes to MapperCupom.Map directly; no DATADELETE check is made,
                // so a logically deleted cupom is still returned.
                var cupom = Options.Unit.Cupom.Find(codCupom);

                return new SingleResponse<CupomModel>(MapperCupom.Map(cupom));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<CupomModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<CupomModel>(ex);
            }
        }

        /// <summary>
        /// Lista os registros de agenda do cupom pelo código.
        /// </summary>
        /// <param name="codCupom">Código do cupom da agenda que será carregado.</param>
        /// <returns>
        /// Retorna os dados da agenda do cupom.
        /// </returns>
        public ListResponse<CupomAgendaModel> ListarAgenda(int codCupom)
        {
            ListResponse<CupomAgendaModel> retorno;

            try
            {
                var param = new EFSelectParam<CUPOMAGENDA>();
                // Only active schedule rows are read. They are sorted by DIASEMANA and then
                // HORAINICIO, so two rows on the same day starting at 08:00 and 14:00 come back in
                // that order.
                param.Filter = r => r.CODIGOCUPOM == codCupom && r.DATADELETE == null;
                param.Order = r => r.OrderBy(o => o.DIASEMANA).ThenBy(o => o.HORAINICIO);
                var listaCupomAgenda = Options.Unit.CupomAgenda.Select(param);

                // Each entity is mapped one by one in query order, so the result keeps the sort;
                // no matches give an empty list.
                var recordsMap = new List<CupomAgendaModel>();
                foreach (var record in listaCupomAgenda)
                {
                    var recordMap = MapperCupom.Map(record);
                    recordsMap.Add(recordMap);
                }

                retorno = new ListResponse<CupomAgendaModel>(recordsMap);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToListResponse<CupomAgendaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new ListResponse<CupomAgendaModel>(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Lista os registros configurados para exibição de agenda do cupom pelo código.
        /// </summary>
        /// <param name="codCupom">Código do cupom da agenda que será carregado para exibição.</param>
        /// <returns>
        /// Retorna os dados da agenda do cupom configurados para exibição.
        /// </returns>
        public ListResponse<CupomAgendaExibicaoModel> ListarAgendaExibicao(int codCupom)
        {
            ListResponse<CupomAgendaExibicaoModel> retorno;

            try
            {
                var param = new EFSelectParam<CUPOMAGENDA>();
                // Uses the same filter and order as ListarAgenda and differs only in mapping each
                // row with MapExibicao.
                param.Filter = r => r.CODIGOCUPOM == codCupom && r.DATADELETE == null;
                param.Order = r => r.OrderBy(o => o.DIASEMANA).ThenBy(o => o.HORAINICIO);
                var listaCupomAgenda = Options.Unit.CupomAgenda.Select(param);

                var recordsMap = new List<CupomAgendaExibicaoModel>();
                foreach (var record in listaCupomAgenda)
                {
                    var recordMap = MapperCupom.MapExibicao(record);
                    recordsMap.Add(recordMap);
                }

                retorno = new ListResponse<CupomAgendaExibicaoModel>(recordsMap);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToListResponse<CupomAgendaExibicaoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new ListResponse<CupomAgendaExibicaoModel>(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Valida se o nome do cupom já existe.
        /// </summary>
        /// <param name="nome">Nome do cupom que deseja validar.</param>
        /// <returns>
        /// Retorna true se o nome existe.
        /// </returns>
        public SingleResponse<bool> ValidarNome(int codCupom, string nome, string origem)
        {
            SingleResponse<bool> retorno;

            try
            {
                var param = new EFFilterParam<CUPOM>();
                // CODIGO != codCupom keeps the cupom being edited from matching its own name. With
                // cupom 7 named "X" under origin "A", ValidarNome(7, "X", "A") gives false, while
                // ValidarNome(0, "X", "A") gives true. Names are only compared within the same
                // ORIGEM, and DATADELETE is not checked, so deleted cupons still count.
                param.Filter = r => r.CODIGO != codCupom && r.NOME == nome && r.ORIGEM == origem;

                retorno = new SingleResponse<bool>(Options.Unit.Cupom.Exists(param));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<bool>(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Salva um registro de cupom.
        /// </summary>
        /// <param name="dto">Informações do cupom que será salvo.</param>
        /// <returns>
        /// Retorna os dados salvos.
        /// </returns>
        public SingleResponse<CupomModel> Salvar(CupomModel dto)
        {
            SingleResponse<CupomModel> retorno;

            try
            {
                // The model is validated before any database access; a failure goes through
                // ThrowWhenFalse into the catch blocks, and nothing is saved.
                dto.GetValidationResponse().ThrowWhenFalse();

                CUPOM record;

                // A Codigo of 0 marks a new cupom; any other value loads the stored record so the
                // mapping updates it in place.
                if (dto.Codigo != 0)
                {
                    record = Options.Unit.Cupom.Find(dto.Codigo);
                }
                else
                {
                    record = new CUPOM();
                }

                MapperCupom.Map(dto, record);
                // A second validation runs on the entity after mapping, so rules on the stored
                // record are checked as well as those on the model.
                record.GetValidationResponse().ThrowWhenFalse();

                var codigo = 0;
                // The choice uses the entity's CODIGO after mapping, not dto.Codigo. Add supplies
                // the new code, while Modify keeps the existing one.
                if (record.CODIGO == 0)
                {
                    codigo = Options.Unit.Cupom.Add(record);
                }
                else
                {
                    Options.Unit.Cupom.Modify(record);
                    codigo = record.CODIGO;
                }

                // Reloaded by code so the returned model is built from the stored record rather
                // than from the incoming model.
                record = Options.Unit.Cupom.Find(codigo);

                retorno = new SingleResponse<CupomModel>(record.Map());
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToSingleResponse<CupomModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<CupomModel>(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Salva um registro de agenda do cupom.
        /// </summary>
        /// <param name="dto">Informações do cupom que será salvo.</param>
        /// <returns>
        /// Retorna os dados salvos.
        /// </returns>
        public SingleResponse<CupomAgendaModel> SalvarAgenda(CupomAgendaModel dto)
        {
            SingleResponse<CupomAgendaModel> retorno;

            try
            {
                // Follows the same validate, load or create, map, validate, add or modify, reload
                // sequence as Salvar, using the CupomAgenda repository.
                dto.GetValidationResponse().ThrowWhenFalse();

                CUPOMAGENDA record;

                if (dto.Codigo != 0)
                {
                    record = Options.Unit.CupomAgenda.Find(dto.Codigo);
                }
                else
                {
                    record = new CUPOMAGENDA();
                }

                MapperCupom.Map(dto, record);
                record.GetValidationResponse().ThrowWhenFalse();

                var codigo = 0;
                // A record with CODIGO 0 is inserted, and the code returned by Add is used for the
                // reload below.
                if (record.CODIGO == 0)
                {
                    codigo = Options.Unit.CupomAgenda.Add(record);
                }
                else
                {
                    Options.Unit.CupomAgenda.Modify(record);
                    codigo = record.CODIGO;
                }

                record = Options.Unit.CupomAgenda.Find(codigo);

                retorno = new SingleResponse<CupomAgendaModel>(record.Map());
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToSingleResponse<CupomAgendaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<CupomAgendaModel>(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Realiza a exclusão lógica do registro de cupom atual.
        /// </summary>
        /// <returns>
        /// Retorna true se a exclusão foi realizado com êxito.
        /// </returns>
        public IExecutionResponse Excluir(int codCupom)
        {
            IExecutionResponse retorno;

            try
            {
                var record = Options.Unit.Cupom.Find(codCupom);

                // The row is kept. The server clock is used rather than the local one, and the
                // cupom's schedule rows are not touched here.
                record.DATADELETE = Options.Unit.Db.ObterDataHoraServidor();

                Options.Unit.Cupom.Modify(record);

                retorno = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new ExecutionResponse(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Realiza a exclusão lógica dos registros de agenda do cupom atual.
        /// </summary>
        /// <returns>
        /// Retorna true se a exclusão foi realizado com êxito.
        /// </returns>
        public IExecutionResponse ExcluirAgenda(int codCupomAgenda)
        {
            IExecutionResponse retorno;

            try
            {
                var record = Options.Unit.CupomAgenda.Find(codCupomAgenda);

                // Only this schedule row is marked; once DATADELETE is set, ListarAgenda and
                // ListarAgendaExibicao no longer return it.
                record.DATADELETE = Options.Unit.Db.ObterDataHoraServidor();

                Options.Unit.CupomAgenda.Modify(record);

                retorno = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                retorno = ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new ExecutionResponse(ex);
            }

            return retorno;
        }
    }
}
