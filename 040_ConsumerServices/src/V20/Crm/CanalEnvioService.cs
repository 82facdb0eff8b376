/*
 * Reads CANALENVIO rows through the unit-of-work repository at Options.Unit.CanalEnvio and returns
 * them in three shapes: full models ordered by NOME, key/value pairs in the same order, or one DTO
 * by code. No filter is applied, so every row appears in both lists. Each method catches its own
 * exceptions and returns them as a response object instead of letting them propagate. Logging
 * happens only when Logger is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Crm;
using Consumer.Utils.Extensions.Responses;
using Consumer.Resources.Services;
using Consumer.Services.V20.Crm.Mappers;
using Consumer.ServiceAbstractions.Services.Crm.CanalEnvio;
using Consumer.CommonObjects;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Crm
{
    public class CanalEnvioService : ServiceUnit, ICanalEnvioService
    {
        public ListResponse<CanalEnvioModel> Listar()
        {
            try
            {
                // Busca todos com ordenação por nome
                var filter = new EFSelectParam<CANALENVIO>
                {
                    Order = r => r.OrderBy(s => s.NOME)
                };

                // The filter sets no condition, only ordering by NOME, and the loop maps each
                // entity in the order Select yields it. An empty table gives an empty list rather
                // than an error.
                var objCanalEnvios = Options.Unit.CanalEnvio.Select(filter);
                var retorno = new List<CanalEnvioModel>();
		        foreach (var objCanalEnvio in objCanalEnvios)
                {
			        var novoCanalEnvio = MapperCanalEnvio.Map(objCanalEnvio);
                    retorno.Add(novoCanalEnvio);
                }
                return new ListResponse<CanalEnvioModel>(retorno);
            }
            catch (ResponseException e)
            {
                // A ResponseException already carries a response, so that response is logged and
                // re-typed for this list instead of being wrapped as a new error.
                Logger?.WriteResponse(e.Response);
                return e.Response.ToListResponse<CanalEnvioModel>();
            }
            catch (Exception e)
            {
                // Any other exception is logged and passed whole into the list response.
                Logger?.WriteException(e);
                return new ListResponse<CanalEnvioModel>(e);
            }
        }

        public ListResponse<KeyValuePair<short, string>> ListarChaveValor()
        {
            try
            {
                var filter = new EFSelectParam<CANALENVIO>
                {
                    Order = r => r.OrderBy(s => s.NOME)
                };

                var objCanalEnvios = Options.Unit.CanalEnvio.Select(filter);
                var retorno = new List<KeyValuePair<short, string>>();
                foreach (var objCanalEnvio in objCanalEnvios)
                {
                    // Same query and order as Listar, but MapKV turns each row into a pair with a
                    // short key.
                    var novoCanalEnvio = MapperCanalEnvio.MapKV(objCanalEnvio);
                    retorno.Add(novoCanalEnvio);
                }
                return new ListResponse<KeyValuePair<short, string>>(retorno);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response.ToListResponse<KeyValuePair<short, string>>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ListResponse<KeyValuePair<short, string>>(e);
            }
        }

        public SingleResponse<CanalEnvioDto> Selecionar(short codCanalEnvio)
        {
            try
            {
                // Find looks the row up by key. A null result becomes a RuleValidationException
                // whose NaoLocalizado message is formatted with the code, so code 7 gives that
                // text with 7 filled in. The catch blocks below turn it into the returned
                // response.
                var objCanalEnvio = Options.Unit.CanalEnvio.Find(codCanalEnvio);

                if (objCanalEnvio == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codCanalEnvio));

                return new SingleResponse<CanalEnvioDto>(MapperCanalEnvio.MapDto(objCanalEnvio));  
            }
            catch (ResponseException e)
            {
                Logger?.WriteException(e);
                return e.Response.ToSingleResponse<CanalEnvioDto>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<CanalEnvioDto>(e);
            }
        }
    }
}
