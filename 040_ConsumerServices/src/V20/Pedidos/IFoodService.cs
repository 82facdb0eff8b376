/*
 * Reports whether the order linked to a Consumer order code still has pending items. It finds the
 * first IFOODPEDIDO row for that code and checks its item list for undeleted items with status
 * "Pendente". An order with no row gives false. Any exception is logged and returned inside the
 * response instead of being thrown.
 */
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    public class IFoodService : ServiceUnit, IIFoodService
    {
        #region Constructors

        #endregion

        #region CONTRATO (Métodos)

        public SingleResponse<bool> VerificarItensPendentes(int codPedido)
        {
            SingleResponse<bool> retorno;

            bool itensPendentes = false;

            try
            {
                var filtro = new EFFilterParam<IFOODPEDIDO>();
                // The filter matches on the Consumer order code. FindFirst takes a single row, so
                // if several rows link to the same order, only one of them is checked.
                filtro.Filter = r => r.CODIGOPEDIDOCONSUMER == codPedido;
                var pedidoIfood = Options.Unit.IFoodPedido.FindFirst(filtro);

                if (pedidoIfood != null)
                {
                    // Items with DATADELETE set count as deleted and are skipped. The status test
                    // is an exact, case-sensitive comparison with "Pendente".
                    itensPendentes = pedidoIfood.IFOODPEDIDOITENS.Any(w =>
                        w.STATUS == "Pendente" &&
                        !w.DATADELETE.HasValue);
                }

                retorno = new SingleResponse<bool>(itensPendentes);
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
        #endregion

        #region Métodos Privados

        #endregion
    }
}
