/*
 * Decides whether a named coupon may be used on an order. It returns a failed ExecutionResponse
 * carrying a Portuguese message for the first rule broken, or a success message otherwise. Validar
 * loads the coupon through ICupomService and checks, in order: validity dates, active and deleted
 * flags, minimum order value, global use limit, client presence, first purchase, per-client limit,
 * the fixed discount against the order total, and last the weekday schedule. It calls the service
 * again for each count and for the schedule. Any exception is caught and reported as a failed
 * response.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Common.Services.Base;

namespace CALVONO.Common.Services.Cupons
{
    public class ValidadorCupomService
    {
        /// <summary>
        /// Set once by the constructor and used for every lookup and count in Validar.
        /// </summary>
        private ICupomService srvCupom = null;

        public ValidadorCupomService(ICupomService cupomService)
        {
            this.srvCupom = cupomService;
        }

        public ExecutionResponse Validar(ValidacaoParam param, IDadosComplementaresParam complParam)
        {
            ExecutionResponse result = null;
            ICupom cupom = null;
            // Read once so every date, weekday and time-of-day check uses the same local instant.
            DateTime currentDate = DateTime.Now;
            // Stays false unless there is no schedule for today or some window contains the
            // current time.
            bool isCupomValidForSchedule = false;

            // The origin reaches Selecionar as the string that EnumHelper.GetDescription produces,
            // not as its enum number.
            string descOrigem = EnumHelper.GetDescription(param.OrigemPedido);
            try
            {
                var rsSelect = srvCupom.Selecionar(param.NomeCupom, descOrigem, complParam);
                // A failed lookup is passed on, with its own message, converted to an
                // ExecutionResponse.
                if (!rsSelect.Success)
                {
                    return result = rsSelect.ToExecutionResponse();
                }

                cupom = rsSelect.Model;

                // Both bounds are inclusive and include the time of day, so a ValidadeFim at 00:00
                // ends at the very start of that day.
                if (cupom.ValidadeInicio > currentDate || cupom.ValidadeFim < currentDate)
                {
                    return result = new ExecutionResponse(false, $"Cupom fora do período de validade: {cupom.ValidadeInicio:d} à {cupom.ValidadeFim:d}.");
                }

                if (cupom.Ativo == false)
                {
                    return result = new ExecutionResponse(false, $"Cupom inativo.");
                }

                if (cupom.DataDelete.HasValue)
                {
                    return result = new ExecutionResponse(false, $"Cupom excluído.");
                }

                // A null or zero minimum skips this check; with a minimum of 50, a total of 40
                // fails and a total of 50 passes.
                if (cupom.ValorMinimoPedido > 0 && cupom.ValorMinimoPedido > param.ValorPedido)
                {
                    return result = new ExecutionResponse(false, $"O valor mínimo para utilização do cupom não foi atingido: {cupom.ValorMinimoPedido:C2}.");
                }

                // A limit of 10 with 10 counted uses fails, because the limit must exceed the
                // count; a null limit skips this block.
                if (cupom.QtdLimiteGeral > 0)
                {
                    int qtdCuponsUtilizados = this.srvCupom.ContarUsoCupom(cupom.Codigo, param.CodigoPedidoAtual);
                    if (cupom.QtdLimiteGeral <= qtdCuponsUtilizados)
                    {
                        return result = new ExecutionResponse(false, $"Cupom atingiu sua quantidade limite de utilizações: {cupom.QtdLimiteGeral}.");
                    }
                }

                // This check must come before the two client checks below, which read
                // CodigoCliente.Value and would throw on null.
                if (param.CodigoCliente == null && (cupom.SomentePrimeiraCompra || cupom.QtdLimiteCliente > 0))
                {
                    return result = new ExecutionResponse(false, $"É necessário informar o cliente para validar o cupom.");
                }

                if (cupom.SomentePrimeiraCompra)
                {
                    // Any counted purchase by the client, with the current order code passed
                    // along, rejects the coupon.
                    var comprasCliente = this.srvCupom.ContarComprasCliente(param.CodigoCliente.Value, param.CodigoPedidoAtual);
                    if (comprasCliente > 0)
                    {
                        return result = new ExecutionResponse(false, $"Esse cupom é válido apenas para uma única compra.");
                    }
                }

                if (cupom.QtdLimiteCliente > 0)
                {
                    int qtdCuponsCliente = this.srvCupom.ContarComprasClienteCupom(param.CodigoCliente.Value, cupom.Codigo, param.CodigoPedidoAtual);
                    // A limit of 3 with 3 counted uses by this client fails.
                    if (cupom.QtdLimiteCliente <= qtdCuponsCliente)
                    {
                        return result = new ExecutionResponse(false, $"Quantidade limite de utilização do cupom pelo cliente foi atingida: {cupom.QtdLimiteCliente}.");
                    }
                }

                // Casting DayOfWeek to int gives Sunday 0 through Saturday 6.
                var rsAgenda = srvCupom.SelecionarAgenda(cupom.Codigo, (int)currentDate.DayOfWeek);
                if (rsAgenda.PossuiAgenda == false)
                {
                    isCupomValidForSchedule = true;
                }
                else
                {
                    foreach (var esq in rsAgenda.Agendamentos)
                    {
                        // Both ends are inclusive, so an 18:00 to 22:00 window accepts exactly
                        // 22:00:00. A window whose HoraFim is earlier than its HoraInicio matches
                        // no time.
                        if (currentDate.TimeOfDay >= esq.HoraInicio && currentDate.TimeOfDay <= esq.HoraFim)
                        {
                            isCupomValidForSchedule = true;
                            break;
                        }
                    }
                }

                // This check runs before the schedule result is applied, so an oversized fixed
                // discount reports this message even outside the schedule. For example, a discount
                // of 30 on a total of 25 fails.
                if (cupom.DescontoTipo == "Valor" && cupom.DescontoValor > param.ValorPedido)
                {
                    return result = new ExecutionResponse(false, $"O total do pedido deve ser igual ou maior que o valor do desconto (Desconto: {cupom.DescontoValor.ToString("n2")})");
                }

                if (isCupomValidForSchedule == false)
                {
                    return result = new ExecutionResponse(false, $"Não existe agendamento do cupom para este dia/horário.");
                }
            }
            catch(Exception e)
            {
                // Any exception, including one thrown by a service call or while iterating the
                // schedule, becomes a failed response with the innermost exception message.
                result = new ExecutionResponse(false, $"Ocorreu um erro na validação do cupom: {e.GetInnerMostExceptionMessage()}");
            }

            // Null here means no rule returned early and nothing threw, so the coupon passed every
            // check.
            if(result == null)
            {
                // Built with an initializer that sets only Message.
                result = new ExecutionResponse { Message = $"Validação do cupom {param.NomeCupom} realizada com sucesso!" };
            }

            return result;
        }

    }
}
