/*
 * Provides two mobile-side order operations. One lists up to 20 finished mobile orders that still
 * need a fiscal document. The other overwrites an order's TAG and saves it. Both turn exceptions
 * into failed responses instead of throwing.
 */
using Consumer.Services.V20;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Extensions;
using System;
using Consumer.CommonObjects.Responses;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Pedido
{
    public partial class PedidoService
    {
        /// <summary>
        /// Lista os Pedidos que ainda não foram emitidos, mas que já foram finalizados
        /// </summary>
        /// <returns></returns>
        public ListResponse<int> ListarPedidosMobileAguardandoEmissaoFiscal()
        {
            try
            {
                var configfiscal = ConfiguracaoFlyweight.GetFiscalConfig();
                // Keeps orders that are not deleted, were closed on or after the fiscal start date
                // and are tagged MStoreFinalizado. NOTAEMITIDA must be null or 0, or be 1 with
                // VALORTOTAL <= 0 and a recomputed net that is also <= 0. The net is delivery +
                // items + service - change - VAT - discounts. For example, delivery 5, items 10
                // and discount 15 give 0, so that order is listed. Nullable parts other than
                // VALORENTREGA count as 0. The result is capped at 20 codes by ascending CODIGO.
                var pedidos = Db.PEDIDOS.AsNoTracking().Where(r =>
                    r.DATADELETE == null &&
                    r.DATAFECHAMENTO >= configfiscal.DataInicialUso &&
                    r.TAG == TAG.MStoreFinalizado &&
                    ((r.NOTAEMITIDA == null || r.NOTAEMITIDA == 0) || (r.NOTAEMITIDA == 1 && r.VALORTOTAL <= 0 &&
                     ((r.VALORENTREGA + (r.VALORTOTALITENS ?? 0) + (r.TOTALSERVICO ?? 0) - (r.VALORTROCO ?? 0)) -
                      ((r.VALORIVA ?? 0) + (r.TOTALDESCONTO ?? 0) + (r.TOTALDESCONTOICMSDESON ?? 0))) <= 0))
                ).OrderBy(r => r.CODIGO).Take(20).OrderBy(r => r.CODIGO).Select(r => r.CODIGO).ToList();
                return new ListResponse<int>(pedidos);
            }
            catch (Exception ex)
            {
                return new ListResponse<int>(ex);
            }

        }

        /// <summary>
        /// Atualiza a Tag de um Pedido
        /// </summary>
        public async Task<IExecutionResponse> AtualizarTagAsync(int codPedido, string tag)
        {
            IExecutionResponse response;

            try
            {
                // Find returns a tracked entity, so the TAG assignment below is written by
                // SaveChangesAsync.
                var pedido = Db.PEDIDOS.Find(codPedido);

                // This exception is not a ResponseException, so the general catch below logs it
                // and returns it as a failed response.
                if (pedido == null) throw new NullReferenceException(string.Format(PadraoRes.NaoLocalizado, codPedido));

                pedido.TAG = tag;

                await Db.SaveChangesAsync();

                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a prepared response, which is returned
                // unchanged and without logging.
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                response = new ExecutionResponse(ex);
            }

            return response;
        }

        
    }
}
