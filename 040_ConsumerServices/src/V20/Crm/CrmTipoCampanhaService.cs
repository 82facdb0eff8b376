/*
 * Manages CRMTIPOCAMPANHA records through Options.Unit.CrmTipoCampanha with soft deletion: Excluir
 * stamps EXCLUIDOEM with the database server's time instead of removing the row. Listar,
 * ListarChaveValor and VerificarAtivo consider only rows whose EXCLUIDOEM is null. Selecionar
 * looks up by key without that filter, so it still returns a row after Excluir. Salvar handles
 * both insert and update and validates the input DTO and then the mapped entity before writing.
 * Every method catches exceptions and returns them as response objects, logging only when Logger
 * is set.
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
using Consumer.ServiceAbstractions.Services.Crm.TipoCampanha;
using Consumer.CommonObjects;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Crm
{
    public class CrmTipoCampanhaService : ServiceUnit, ICrmTipoCampanhaService
    {
        public ListResponse<TipoCampanhaModel> Listar()
        {
            try
            {
                // Busca os não excluídos com ordenação por nome
                var filter = new EFSelectParam<CRMTIPOCAMPANHA>
                {
                    Filter = r => r.EXCLUIDOEM == null,
                    Order = r => r.OrderBy(s => s.NOME)
                };

                // The EXCLUIDOEM filter drops deleted rows, so a type removed with Excluir
                // disappears from this list and from ListarChaveValor while staying in the table.
                var objCrmTipoCampanhas = Options.Unit.CrmTipoCampanha.Select(filter);
                var retorno = new List<TipoCampanhaModel>();
		        foreach (var objCrmTipoCampanha in objCrmTipoCampanhas)
                {
			        var novoCrmTipoCampanha = MapperTipoCampanha.Map(objCrmTipoCampanha);
                    retorno.Add(novoCrmTipoCampanha);
                }
                return new ListResponse<TipoCampanhaModel>(retorno);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response.ToListResponse<TipoCampanhaModel>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ListResponse<TipoCampanhaModel>(e);
            }
        }

        public ListResponse<KeyValuePair<short, string>> ListarChaveValor()
        {
            try
            {
                var filter = new EFSelectParam<CRMTIPOCAMPANHA>
                {
                    Filter = r => r.EXCLUIDOEM == null,
                    Order = r => r.OrderBy(s => s.NOME)
                };

                var objCrmTipoCampanhas = Options.Unit.CrmTipoCampanha.Select(filter);
                var retorno = new List<KeyValuePair<short, string>>();
                foreach (var objCrmTipoCampanha in objCrmTipoCampanhas)
                {
                    // Same filter and order as Listar, but each row becomes a pair with a short
                    // key through MapKV.
                    var novoCrmTipoCampanha = MapperTipoCampanha.MapKV(objCrmTipoCampanha);
                    retorno.Add(novoCrmTipoCampanha);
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

        public SingleResponse<TipoCampanhaDto> Selecionar(short codTipoCampanha)
        {
            try
            {
                // Find does not apply the EXCLUIDOEM filter, so a soft-deleted type is still
                // returned here. Only a code with no row at all yields the NaoLocalizado error.
                var objTipoCampanha = Options.Unit.CrmTipoCampanha.Find(codTipoCampanha);

                if (objTipoCampanha == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codTipoCampanha));

                return new SingleResponse<TipoCampanhaDto>(MapperTipoCampanha.MapDto(objTipoCampanha));  
            }
            catch (ResponseException e)
            {
                Logger?.WriteException(e);
                return e.Response.ToSingleResponse<TipoCampanhaDto>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<TipoCampanhaDto>(e);
            }
        }

        public SingleResponse<short?> Salvar(TipoCampanhaDto dto)
        {
            try
            {
                // The DTO is checked before any database access. ThrowWhenFalse stops the save by
                // throwing when validation fails, and the catch blocks turn that into the returned
                // response.
                var validation = dto.GetValidationResponse();
                validation.ThrowWhenFalse();

                CRMTIPOCAMPANHA objCrmTipoCampanha;

                // A non-zero Codigo loads the existing row with Find(dto.Codigo, true) for
                // editing. Zero builds a fresh CRMTIPOCAMPANHA that MapperTipoCampanha then fills
                // from the DTO.
                if (dto.Codigo != 0){
                    objCrmTipoCampanha = Options.Unit.CrmTipoCampanha.Find(dto.Codigo,true);
                }else{
                    objCrmTipoCampanha = new CRMTIPOCAMPANHA();
                }

                MapperTipoCampanha.Map(dto, objCrmTipoCampanha);

                // The entity is validated again after mapping, so rules on the stored shape are
                // checked too. Nothing is written if either check fails.
                validation = objCrmTipoCampanha.GetValidationResponse();
                validation.ThrowWhenFalse();

                short? codBvs;

                // Insert or update is chosen from the entity's CODIGO after mapping, not from
                // dto.Codigo. Add returns the new code and an update returns the existing one, so
                // the caller gets the code in both cases.
                if (objCrmTipoCampanha.CODIGO == 0)
                {
                    // Insert
                    codBvs = Options.Unit.CrmTipoCampanha.Add(objCrmTipoCampanha);
                }
                else
                {
                    // Update
                    Options.Unit.CrmTipoCampanha.Modify(objCrmTipoCampanha);
                    codBvs = objCrmTipoCampanha.CODIGO;
                }

                return new SingleResponse<short?>(codBvs);
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                return e.Response.ToSingleResponse<short?>();
            }
            catch (Exception e)
            {
                // Unexpected errors are logged, but the caller receives only the generic
                // ErroAoSalvar message, not the exception.
                Logger?.WriteException(e);
                return new SingleResponse<short?>(false, PadraoRes.ErroAoSalvar);
            }
        }

        public IExecutionResponse Excluir(short codTipoCampanhao)
        {
            try
            {
                // The row is loaded, stamped and modified but never removed, which is what keeps
                // it visible to Selecionar afterwards.
                var objTipoCampanha = Options.Unit.CrmTipoCampanha.Find(codTipoCampanhao,true);

                if (objTipoCampanha == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codTipoCampanhao));

                // The deletion time comes from the database server through ObterDataHoraServidor,
                // not from the local clock.
                objTipoCampanha.EXCLUIDOEM = Options.Unit.Db.ObterDataHoraServidor();
                Options.Unit.CrmTipoCampanha.Modify(objTipoCampanha);
                return new ExecutionResponse();
            }
            catch (Exception e)
            {
                // Every failure here, including the not-found case thrown above, is logged and
                // answered with the ErroAoSalvar response.
                Logger?.WriteException(e);
                return new SingleResponse<short?>(false, PadraoRes.ErroAoSalvar);
            }
        }

        public SingleResponse<bool?> VerificarAtivo(short codTipoCampanha)
        {

            try
            {
                // Exists is true only when the code has a row that has not been soft-deleted.
                // After Excluir(5), VerificarAtivo(5) gives false while Selecionar(5) still finds
                // the row, and an unknown code also gives false.
                var filter = new EFFilterParam<CRMTIPOCAMPANHA>
                {
                    Filter = r => r.CODIGO == codTipoCampanha && r.EXCLUIDOEM == null
                };
        
                return new SingleResponse<bool?>(Options.Unit.CrmTipoCampanha.Exists(filter));
            }
            catch (ResponseException e)
            {
                Logger?.WriteException(e);
                return e.Response.ToSingleResponse<bool?>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool?>(e);
            }
        }
    }
}
