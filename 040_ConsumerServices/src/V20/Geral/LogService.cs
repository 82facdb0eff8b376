/*
 * Writes audit log rows through the unit of work's Log repository. Salvar validates a LogDto, then
 * either loads the existing row by code or starts a new one. It maps the DTO onto that row,
 * inserts or updates it, and reads the stored row back for the caller. Criar builds a new row
 * directly from NovoLogParam. Both methods turn validation failures and other exceptions into
 * responses.
 */
using System;
using Consumer.Utils.Extensions.Responses;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.LogModels;
using Consumer.CommonObjects;
using Consumer.Services.V20.Geral.Mappers;
using CALVONO.Consumer.Data.Entities;
using Consumer.Resources.Services;
using CALVONO.Common.Extensions;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Geral
{
    public class LogService : ServiceUnit, ILogService
    {
        #region Salvar

        /// <summary>
        /// Validation runs twice: once on the DTO before the lookup and again on the mapped entity
        /// before saving. A nonzero Codigo that matches no row throws instead of inserting a new
        /// row.
        /// </summary>
        private LogDto SalvarInternal(LogDto dto)
        {
            dto.GetValidationResponse().ThrowWhenFalse();
            int codigo;
            LOG entity;

            if (dto.Codigo != default(int))
            {
                entity = Options.Unit.Log.Find(dto.Codigo);
                if (entity == null) { throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, dto.Codigo)); }
            }
            else
            {
                entity = new LOG();

            }
            Mapper.Map(dto, entity);
            entity.GetValidationResponse().ThrowWhenFalse();
            // Chooses insert or update by the entity's key after mapping. Add returns the new key,
            // which the reload below uses.
            if (entity.CODIGO == default(int)) { codigo = Options.Unit.Log.Add(entity); }
            else
            {
                codigo = entity.CODIGO;
                Options.Unit.Log.Modify(entity);
            }

            // Reloading makes the returned DTO reflect the stored row rather than the input. If
            // the row is missing after saving, the method throws.
            entity = Options.Unit.Log.Find(codigo);
            if (entity == null) { throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codigo)); }
            return Mapper.Map(entity);
        }

        public SingleResponse<LogDto> Salvar(LogDto dto)
        {
            try
            {
                return new SingleResponse<LogDto>(SalvarInternal(dto));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                return ex.Response.ToSingleResponse<LogDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<LogDto>(ex);
            }
        }
        #endregion


        #region Criar   
        public SingleResponse<int> Criar(NovoLogParam param)
        {
            SingleResponse<int> response;
            try
            {
                param.GetValidationResponse().ThrowWhenFalse();
                // When no admin user is given, the acting user is also recorded as admin. For
                // example, CodigoUsuario 12 with an admin of 0 stores 12 in both columns.
                if (param.CodigoUsuarioAdmin == 0) { param.CodigoUsuarioAdmin = param.CodigoUsuario; }
                var entity = new LOG
                {
                    CODIGOPEDIDO = param.CodigoPedido,
                    CODIGOITEMPEDIDO = param.CodigoItemPedido,
                    CODIGOUSUARIOLOGIN = param.CodigoUsuario,
                    CODIGOUSUARIOADMIN = param.CodigoUsuarioAdmin,
                    MOTIVO = param.Motivo.LadoEsquerdo(300),
                    DATAHORAOPERACAO = Options.Unit.Db.ObterDataHoraServidor()
                };
                entity.GetValidationResponse().ThrowWhenFalse();

                // On success, the response carries the key returned by Add.
                response = new SingleResponse<int>(Options.Unit.Log.Add(entity));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteException(ex);
                response = ex.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<int>(ex);
            }

            return response;
        }
        #endregion
    }
}
