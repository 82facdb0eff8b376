/*
 * Records an app menu entry by name. An existing row is looked up case-insensitively and then
 * either has its visibility overwritten or reported back, and a missing row is inserted with the
 * requested visibility. Both the incoming info and the resulting entity pass validation before the
 * repository write. Any failure is logged and returned as an error response instead of being
 * thrown.
 */
using Consumer.CommonObjects;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.Services.Geral;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Produtos;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;
using Consumer.Utils.Extensions;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services.Geral.AppModels;

namespace Consumer.Services.V20.Geral
{
    public class AppService : ServiceUnit, IAppService
    {
        /// <summary>
        /// Returns null in the response when a row is inserted or overwritten. Only an existing row
        /// with Bloqueado false yields a value, namely whatever ToBooleanOrNull gives for its
        /// stored VISIVEL flag.
        /// </summary>
        public SingleResponse<bool?> Atualizar(AppInfo info)
        {
            try
            {
                GeneralExtensions.GetValidationResponse(info).ThrowWhenFalse();

                bool? visivel = null;

                APPS entity;
                bool isInsert = false;
                var app1 = Options.Unit.App.Select(
                    new EFSelectParam<APPS>()
                    {
                        Filter = r => r.NOMEAPPMENU.Equals(info.Nome, StringComparison.InvariantCultureIgnoreCase)
                    });
                // Only the first match is used if several rows share the name. When Bloqueado is
                // false the row is left unchanged but is still passed to Modify below.
                if (app1.Count() > 0)
                {
                    entity = app1.FirstOrDefault();
                    if (info.Bloqueado)
                    {
                        entity.VISIVEL = info.Visivel ? OpcoesSN.Sim : OpcoesSN.Nao;
                        entity.DATAUPDATE = DateTime.Now;
                    } else {
                        visivel = entity.VISIVEL.ToBooleanOrNull();
                    }
                }
                else
                {
                    entity = new APPS()
                    {
                        NOMEAPPMENU = info.Nome,
                        VISIVEL = info.Visivel ? OpcoesSN.Sim : OpcoesSN.Nao,
                        OBSERVACAO = "",
                        DATAINSERT = DateTime.Now
                    };
                    isInsert = true;
                }
                // A validation failure throws a ResponseException, which is caught below, so
                // nothing is added or modified.
                GeneralExtensions.GetValidationResponse(entity).ThrowWhenFalse();
                if (isInsert)
                {
                    Options.Unit.App.Add(entity);
                }
                else
                {
                    Options.Unit.App.Modify(entity);
                }

                return new SingleResponse<bool?>(visivel);
            }
            catch (ResponseException excp)
            {
                Logger?.WriteException(excp);
                return excp.Response.ToSingleResponse<bool?>();
            }
            catch (Exception excp)
            {
                Logger?.WriteException(excp);
                return new SingleResponse<bool?>(excp);
            }
        }
    }
}
