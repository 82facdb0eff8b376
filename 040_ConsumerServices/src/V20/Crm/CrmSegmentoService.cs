/*
 * Reads and writes CRM segments and the configuration entries attached to each segment, using the
 * repositories on Options.Unit and converting between entities and models or DTOs with
 * MapperSegmento and MapperSegmentoConfig. Every public method catches exceptions and returns a
 * response object instead of throwing, so callers check the response rather than handle errors.
 * Segments are soft-deleted by stamping EXCLUIDOEM, and both segment listings skip stamped rows,
 * while configuration entries are physically removed. Both save methods validate the DTO, map it
 * onto a loaded or new entity, validate again, then insert or update depending on the entity's
 * code.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services.Crm;
using Consumer.ServiceAbstractions.Services.Crm.Segmentos;
using Consumer.Services.V20.Crm.Mappers;
using Consumer.Abstractions.Data.Filters;

namespace Consumer.Services.V20.Crm
{

    /// <summary>
    /// Serviço de Segmento do CRM
    /// </summary>
    public class CrmSegmentoService : ServiceUnit, ICrmSegmentoService
    {

        /// <summary>
        /// Listar.
        /// </summary>
        /// <returns>Lista de segmentos</returns>
        public ListResponse<SegmentoModel> Listar()
        {
            try
            {

                // The filter keeps only segments whose EXCLUIDOEM is still null, meaning rows not
                // stamped by Excluir; the query sorts by NOME, and the foreach below keeps that
                // order in the result.
                var parmSegmentos = new EFSelectParam<CRMSEGMENTO>()
                {
                    Filter = r => r.EXCLUIDOEM == null,
                    Order = r => r.OrderBy(s => s.NOME)
                };

                // The query runs with the filter and order above; any failure here or while
                // mapping falls into the catch blocks below, not out to the caller.
                IEnumerable<CRMSEGMENTO> lstSegmentos = Options.Unit.CrmSegmento.Select(parmSegmentos);

                var lstSegmentosModel = new List<SegmentoModel>();

                foreach (var item in lstSegmentos)
                {
                    // Entities are mapped one at a time; when no segment matches, the result is an
                    // empty list, not an error.
                    var mdl = MapperSegmento.Map(item);
                    lstSegmentosModel.Add(mdl);
                }

                return new ListResponse<SegmentoModel>(lstSegmentosModel);
            }
            catch (ResponseException re)
            {
                // A ResponseException already carries a response; it is logged as a response and
                // converted to list form, so the caller gets that status and message.
                Logger?.WriteResponse(re.Response);
                return re.Response.ToListResponse<SegmentoModel>();
            }
            catch (Exception ex)
            {
                // Any other exception is logged and wrapped through the exception constructor, so
                // the method returns a failed list instead of throwing.
                Logger?.WriteException(ex);
                return new ListResponse<SegmentoModel>(ex);
            }

        }

        /// <summary>
        /// Listar.
        /// </summary>
        /// <returns>Lista de segmentos</returns>
        public ListResponse<KeyValuePair<short, string>> ListarChaveValor()
        {
            try
            {

                // Same filter and ordering as Listar, so both listings show the same segments in
                // the same order; a change to one should be mirrored in the other.
                var parmSegmentos = new EFSelectParam<CRMSEGMENTO>()
                {
                    Filter = r => r.EXCLUIDOEM == null,
                    Order = r => r.OrderBy(s => s.NOME)
                };

                IEnumerable<CRMSEGMENTO> lstSegmentos = Options.Unit.CrmSegmento.Select(parmSegmentos);

                var lstSegmentosModel = new List<KeyValuePair<short, string>>();

                foreach (var item in lstSegmentos)
                {
                    // MapKV turns each entity into a short key and string value pair; the short
                    // key matches the codSegmento parameter type used by the other methods.
                    var mdl = MapperSegmento.MapKV(item);
                    lstSegmentosModel.Add(mdl);
                }

                return new ListResponse<KeyValuePair<short, string>>(lstSegmentosModel);
            }
            catch (ResponseException re)
            {
                Logger?.WriteResponse(re.Response);
                return re.Response.ToListResponse<KeyValuePair<short, string>>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<KeyValuePair<short, string>>(ex);
            }

        }


        ///<inheritdoc/>
        public SingleResponse<SegmentoDto> Selecionar(short codSegmento)
        {

            try
            {
                var unit = Options.Unit;

                // Lookup is by key only, with no EXCLUIDOEM check, so a segment already stamped by
                // Excluir is still returned here.
                var dbSegmento = unit.CrmSegmento.Find(codSegmento);
                if (dbSegmento == null)
                {
                    // A missing segment becomes a RuleValidationException whose message is the
                    // not-found text formatted with the requested code, for example 7 for code 7.
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codSegmento));
                }

                return new SingleResponse<SegmentoDto>(MapperSegmento.MapDto(dbSegmento));
            }
            catch (ResponseException rex)
            {
                // Unlike the listing methods, this path logs the ResponseException with
                // WriteException rather than WriteResponse.
                Logger?.WriteException(rex);
                return rex.Response.ToSingleResponse<SegmentoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SegmentoDto>(ex);
            }


        }

        ///<inheritdoc/>
        public SingleResponse<short?> Salvar(SegmentoDto dto)
        {

            try
            {
                // The DTO is validated first, and ThrowWhenFalse stops the save before any
                // database access when the DTO is invalid.
                var valResponse = dto.GetValidationResponse();
                valResponse.ThrowWhenFalse();

                CRMSEGMENTO dbSegmento;

                // A nonzero Codigo means an edit, so the existing row is loaded with Find(…,
                // true); a zero Codigo starts from a new entity.
                if (dto.Codigo != 0)
                {
                    dbSegmento = Options.Unit.CrmSegmento.Find(dto.Codigo, true);
                }
                else
                {
                    dbSegmento = new CRMSEGMENTO();
                }

                // The mapper copies the DTO values onto the entity, whether it was loaded or new.
                MapperSegmento.Map(dto, dbSegmento);

                // A second validation runs on the entity after mapping, so entity-level rules are
                // checked against the merged values.
                valResponse = dbSegmento.GetValidationResponse();
                valResponse.ThrowWhenFalse();

                short? codSeg = null;

                // Insert or update is decided by the entity's CODIGO after mapping, not by
                // dto.Codigo; an insert reports the code returned by Add, an update reports the
                // existing CODIGO.
                if (dbSegmento.CODIGO == 0)
                {
                    codSeg = Options.Unit.CrmSegmento.Add(dbSegmento);
                }
                else
                {
                    Options.Unit.CrmSegmento.Modify(dbSegmento);
                    codSeg = dbSegmento.CODIGO;
                }

                return new SingleResponse<short?>(codSeg);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteException(rex);
                return rex.Response.ToSingleResponse<short?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Unexpected errors return a failed response with the generic save-error message
                // rather than the exception details; the details only reach the log.
                return new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }

        }

        /// <inheritdoc/>
        public IExecutionResponse Excluir(short codSegmento)
        {
            try
            {

                // The row is loaded with Find(…, true) so it can be changed and saved back through
                // Modify below.
                var dbSegmento = Options.Unit.CrmSegmento.Find(codSegmento, true);
                if (dbSegmento == null)
                {
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codSegmento));
                }

                // Soft delete: the timestamp comes from the database server clock, not the local
                // machine; afterwards Listar and ListarChaveValor exclude the row, while
                // Selecionar can still load it.
                dbSegmento.EXCLUIDOEM = Options.Unit.Db.ObterDataHoraServidor();

                Options.Unit.CrmSegmento.Modify(dbSegmento);

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // Every failure here, including the not-found case above, is logged and returned
                // as a failed SingleResponse<short?> carrying the save-error message, typed as
                // IExecutionResponse.
                Logger?.WriteException(ex);
                return new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Listar Configuracoes.
        /// </summary> 
        /// <returns>Lista de configurações do segmento</returns>
        public ListResponse<SegmentoConfigModel> ListarConfig(short codSegmento)
        {
            try
            {
                // Entries are filtered only by segment code and ordered by CODIGO; there is no
                // soft-delete check because ExcluirConfig deletes rows outright.
                var param = new EFSelectParam<CRMSEGMENTOCONFIG>
                {
                    Filter = r => r.CODIGOCRMSEGMENTO == codSegmento,
                    Order = r => r.OrderBy(s => s.CODIGO)
                };

                var lstConfiguracoes = Options.Unit.CrmSegmentoConfig.Select(param);

                var lstConfModel = new List<SegmentoConfigModel>();

                foreach (var item in lstConfiguracoes)
                {
                    // Each configuration entity is mapped in query order; a segment without
                    // entries yields an empty list.
                    var mdl = MapperSegmentoConfig.Map(item);
                    lstConfModel.Add(mdl);
                }

                return new ListResponse<SegmentoConfigModel>(lstConfModel);
            }
            catch (ResponseException re)
            {
                Logger?.WriteResponse(re.Response);
                return re.Response.ToListResponse<SegmentoConfigModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<SegmentoConfigModel>(ex);
            }

        }

        /// <inheritdoc/>
        public SingleResponse<SegmentoConfigDto> SelecionarConfig(int codSegmentoConfig)
        {

            try
            {
                var unit = Options.Unit;

                // Configuration entries use an int key, unlike the short key of segments.
                var dbSegmentoConfig = unit.CrmSegmentoConfig.Find(codSegmentoConfig);
                if (dbSegmentoConfig == null)
                {
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codSegmentoConfig));
                }

                return new SingleResponse<SegmentoConfigDto>(MapperSegmentoConfig.MapDto(dbSegmentoConfig));
            }
            catch (ResponseException rex)
            {
                Logger?.WriteException(rex);
                return rex.Response.ToSingleResponse<SegmentoConfigDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SegmentoConfigDto>(ex);
            }


        }

        /// <summary>
        /// Selecionar configuração por código e nome do parametro
        /// </summary>
        public SingleResponse<SegmentoConfigDto> SelecionarConfig(short codSegmento, string nomeParametro)
        {
            try
            {
                // Matches on segment code and parameter name; FindFirst gets no ordering here, so
                // if several rows share both values, this code does not fix which one is returned.
                var param = new EFFilterParam<CRMSEGMENTOCONFIG>()
                {
                    Filter = r => r.CODIGOCRMSEGMENTO == codSegmento && r.PARAMETRO == nomeParametro
                };

                var dbSegmentoConfig = Options.Unit.CrmSegmentoConfig.FindFirst(param);
                if (dbSegmentoConfig == null)
                {
                    // The not-found message here is formatted with the parameter name, not the
                    // segment code.
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, nomeParametro));
                }

                return new SingleResponse<SegmentoConfigDto>(MapperSegmentoConfig.MapDto(dbSegmentoConfig));
            }
            catch (ResponseException rex)
            {
                Logger?.WriteException(rex);
                return rex.Response.ToSingleResponse<SegmentoConfigDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SegmentoConfigDto>(ex);
            }
        }

        /// <summary>
        /// Selecionar configuração por código e nome do parametro
        /// </summary>
        public SingleResponse<SegmentoConfigDto> SelecionarConfig(short codSegmento, string nomeParametro, FilterOperators filerOp)
        {

            try
            {
                // The operator is compared by the enum member's name as ToString produces it, so
                // OPERADOR must hold that exact text; computing it once outside the filter keeps
                // the expression comparing plain strings.
                var operador = filerOp.ToString();
                var param = new EFFilterParam<CRMSEGMENTOCONFIG>()
                {
                    Filter = r => r.CODIGOCRMSEGMENTO == codSegmento && r.PARAMETRO == nomeParametro && r.OPERADOR == operador
                };

                var dbSegmentoConfig = Options.Unit.CrmSegmentoConfig.FindFirst(param);
                if (dbSegmentoConfig == null)
                {
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, nomeParametro));
                }

                return new SingleResponse<SegmentoConfigDto>(MapperSegmentoConfig.MapDto(dbSegmentoConfig));
            }
            catch (ResponseException rex)
            {
                Logger?.WriteException(rex);
                return rex.Response.ToSingleResponse<SegmentoConfigDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<SegmentoConfigDto>(ex);
            }

        }


        ///<inheritdoc/>
        public SingleResponse<int?> SalvarConfig(SegmentoConfigDto dto)
        {

            try
            {
                // Same flow as Salvar: validate the DTO, load or create the entity, map, validate
                // the entity, then add or modify.
                var valResponse = dto.GetValidationResponse();
                valResponse.ThrowWhenFalse();

                CRMSEGMENTOCONFIG dbSegmentoConfig;

                // A nonzero Codigo loads the existing configuration row for editing; zero starts a
                // new one.
                if (dto.Codigo != 0)
                {
                    dbSegmentoConfig = Options.Unit.CrmSegmentoConfig.Find(dto.Codigo, true);
                }
                else
                {
                    dbSegmentoConfig = new CRMSEGMENTOCONFIG();
                }

                MapperSegmentoConfig.Map(dto, dbSegmentoConfig);

                valResponse = dbSegmentoConfig.GetValidationResponse();
                valResponse.ThrowWhenFalse();

                int? codSeg = null;

                // As in Salvar, the entity's CODIGO after mapping chooses between Add, whose
                // returned int becomes the result, and Modify, which reports the existing CODIGO.
                if (dbSegmentoConfig.CODIGO == 0)
                {
                    codSeg = Options.Unit.CrmSegmentoConfig.Add(dbSegmentoConfig);
                }
                else
                {
                    Options.Unit.CrmSegmentoConfig.Modify(dbSegmentoConfig);
                    codSeg = dbSegmentoConfig.CODIGO;
                }

                return new SingleResponse<int?>(codSeg);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteException(rex);
                return rex.Response.ToSingleResponse<int?>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Unexpected errors yield a failed response with the generic save-error message;
                // the exception itself only goes to the log.
                return new SingleResponse<int?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }
        }

        /// <inheritdoc/>
        public IExecutionResponse ExcluirConfig(int codSegmentoConfig)
        {
            try
            {
                // The row is looked up first so a missing code produces the not-found message
                // before Remove is attempted.
                var dbSegmentoConfig = Options.Unit.CrmSegmentoConfig.Find(codSegmentoConfig, true);
                if (dbSegmentoConfig == null)
                {
                    throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codSegmentoConfig));
                }

                // Remove is called with the key rather than the loaded entity, and the row is
                // deleted, not stamped.
                Options.Unit.CrmSegmentoConfig.Remove(codSegmentoConfig);

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // As in Excluir, any failure, including not-found, is logged and returned as a
                // failed SingleResponse<short?> with the save-error message.
                return new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }



        }

    }

}
