/*
 * Recalculates and stores an order's monetary values: the discount rate alone, a full refresh of
 * items, discount, IVA and total, or a new delivery fee. Each public method loads or changes the
 * order through the shared `Options.Unit.Pedido` repository and catches its own exceptions. A
 * `ResponseException` is logged and turned back into a response. Any other exception is logged and
 * wrapped.
 */
using System;
using CALVONO.Common;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService
    {
        /// <summary>
        /// Public wrapper for the shared discount routine that `AtualizarValores` also calls.
        /// Unexpected exceptions come back as a `SingleResponse&lt;PedidoDto&gt;` typed as
        /// `IExecutionResponse`.
        /// </summary>
        public IExecutionResponse CalcularTaxaDesconto(int codPedido)
        {
            try
            {
                CalcularTaxaDescontoInternal(codPedido);
                return new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<PedidoDto>(ex);
            }
        }

        public IExecutionResponse AtualizarValores(int codPedido)
        {
            IExecutionResponse rsp;

            try
            {
                // The three recalculations run before the order is read, so the total below is
                // built from the entity as read after them.
                SomarItensInternal(codPedido);
                CalcularTaxaDescontoInternal(codPedido);
                CalcularIvaInternal(codPedido);

                var entidade = SelecionarValidacaoInternal(codPedido, true);
                // Missing components count as zero. Example: items 100 + service 10 + delivery 5 +
                // IVA 8 − (discount 12 + desoneração 3) = 108.
                entidade.VALORTOTAL = entidade.VALORTOTALITENS.GetValueOrDefault() + entidade.TOTALSERVICO.GetValueOrDefault() + entidade.VALORENTREGA + entidade.VALORIVA.GetValueOrDefault() - (entidade.TOTALDESCONTO.GetValueOrDefault() + entidade.TOTALDESCONTOICMSDESON.GetValueOrDefault());
                // Validates the entity with the new total, so an invalid result throws here and
                // `Modify` is never reached.
                entidade.GetValidationResponse().ThrowWhenFalse();
                Options.Unit.Pedido.Modify(entidade);

                Logger?.WriteInfo($"Pedido: {entidade.CODIGO} - tag: {entidade.TAG} - valor calculado: {entidade.VALORTOTAL} - valor itens: {entidade.VALORTOTALITENS}.");

                rsp = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                rsp = ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                rsp = new SingleResponse<PedidoDto>(ex);
            }

            return rsp;
        }

        /// <summary>
        /// Only sets `VALORENTREGA` and does not recompute `VALORTOTAL`, so the caller must run
        /// `AtualizarValores` afterwards for the total to include the fee.
        /// </summary>
        public IExecutionResponse AplicarTaxaEntrega(int codPedido, double? valorTaxaEntrega)
        {
            IExecutionResponse rsp;

            try
            {
                var entidade = SelecionarValidacaoInternal(codPedido, true);
                entidade.VALORENTREGA = valorTaxaEntrega.ToDecimal();

                entidade.GetValidationResponse().ThrowWhenFalse();
                Options.Unit.Pedido.Modify(entidade);

                rsp = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                // The caught response is returned as it is, with no `ToExecutionResponse`
                // conversion as in the other methods.
                rsp = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                rsp = new ExecutionResponse(ex);
            }

            return rsp;

        }
    }
}
