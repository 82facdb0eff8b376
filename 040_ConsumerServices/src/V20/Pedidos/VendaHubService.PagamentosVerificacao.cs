/*
 * Checks whether an order can take a payment of a given amount, and forwards a check for an
 * integrated payment. Each method opens its own unit with UnitUtils.Create and disconnects it in
 * finally. PermitirPagamento first runs the order validations through IPedidoService. It then
 * compares the requested amount with the remaining balance, which is derived from
 * CalcularTotalPagoInternal. Failures raised along the way are caught and returned as a failed
 * response instead of being propagated.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using PedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using PagamentoModels = Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService
    {
        #region Métodos públicos

        /// <summary>
        /// Busca o valor a ser aceito para pagamento do pedido, baseado no valor informado
        /// </summary>
        /// <param name="codPedido">Código do pedido</param>
        /// <param name="valorPagamento">Valor de pagamento</param>
        public SingleResponse<decimal?> PermitirPagamento(int codPedido, decimal valorPagamento)
        {
            SingleResponse<decimal?> ret;
            SingleResponse<bool?> retProcessamentoPendente;
            IUnitOptions unit = null;
            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);
                IPedidoService dbPedido = Factory.CriarPedidoService(unit);

                PedidoModels.ValidarEdicaoPedidoParam paramEditar = new PedidoModels.ValidarEdicaoPedidoParam(false);
                // Stops here with a failed response when the order may not be edited, so the
                // pending-processing and balance checks run only after this passes.
                dbPedido.ValidarEdicao(codPedido, paramEditar).ThrowWhenFalse();

                retProcessamentoPendente = dbPedido.VerificarProcessamentoPendente(codPedido);
                retProcessamentoPendente.ThrowWhenFalse();
                // A null Model counts as no pending processing. A true value is rethrown as a rule
                // failure that carries the service's own message.
                if (retProcessamentoPendente.Model.GetValueOrDefault())
                    throw new RuleValidationException(retProcessamentoPendente.Message);

                SingleResponse<PedidoModels.PedidoDto> retPedido = dbPedido.Selecionar(codPedido);
                retPedido.ThrowWhenFalse();
                decimal valorTotalPedido = retPedido.Model.ValorTotal.GetValueOrDefault();
                decimal valorJaPago = this.CalcularTotalPagoInternal(unit, codPedido);
                // The balance is the order total minus what is already paid, read through the same
                // unit. A missing ValorTotal counts as zero.
                decimal valorRestantePagar = valorTotalPedido - valorJaPago;

                // Example: a total of 100 with 30 paid leaves 70. A payment of 80 fails with the
                // excess message, 50 succeeds, and any balance of zero or less refuses further
                // payments.
                if (valorRestantePagar <= 0)
                {
                    // A negative balance means more was paid than the total, so it is logged as an
                    // alert as well as refusing the payment.
                    if (valorRestantePagar < 0)
                        Logger?.WriteAlert($"Pedido {codPedido} com pagamento superior ao total: {valorTotalPedido} x {valorJaPago}");
                    ret = new SingleResponse<decimal?>(false, "O pedido não permite mais pagamentos.");
                }
                else if (valorRestantePagar < valorPagamento)
                    ret = new SingleResponse<decimal?>(false, $"O valor do pagamento ({valorPagamento:n2}) excede o saldo à pagar o pedido ({valorRestantePagar:n2}).");
                else
                    ret = new SingleResponse<decimal?>();

                // This is set on every branch, so callers get the remaining balance rather than
                // the requested amount, even when the payment is refused.
                ret.Model = valorRestantePagar;
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteResponse(resEx.Response);
                ret = resEx.Response.ToSingleResponse<decimal?>();
            }
            catch (RuleValidationException raEx)
            {
                // Rule failures such as pending processing are logged as errors, not as
                // exceptions.
                Logger?.WriteError(raEx.Message);
                ret = new SingleResponse<decimal?>(raEx);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                ret = new SingleResponse<decimal?>(ex);
            }
            finally
            {
                // If UnitUtils.Create throws, unit is still null here and there is nothing to
                // disconnect, so the response built in the catch is kept.
                unit?.Disconnect();
            }
            return ret;
        }

        /// <summary>
        /// Passes Valor, Observacao, NumeroAutorizacao and NsuTransacao from info straight to the
        /// unit's Pagamento check and wraps the boolean it returns. A null info ends in the general
        /// catch as a failed response.
        /// </summary>
        public SingleResponse<bool> VerificarPagamentoIntegrado(int codPedido, PagamentoModels.PagamentoInfoModel info)
        {
            SingleResponse<bool> ret;
            IUnitOptions unit = null;
            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);
                ret = new SingleResponse<bool>(unit.Unit.Pagamento.VerificarPagamentoIntegrado(info.Valor, info.Observacao, info.NumeroAutorizacao, info.NsuTransacao));
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteResponse(resEx.Response);
                ret = resEx.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                ret = new SingleResponse<bool>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
            return ret;
        }

        #endregion
    }
}
