/*
 * Extension checks on an order. Each returns a failed response with a fixed message when its
 * condition holds and a default response otherwise, and most have an overload that leaves out the
 * order-code suffix. They cover open or closed state by DATAFECHAMENTO, a delete date, a requested
 * bill, an issued invoice, an integrated origin, the delivery setup and pending mobile processing.
 * Pairs such as VerificarAberto and VerificarFechado fail on opposite states, so a caller picks
 * the one that matches the rule it enforces. The delivery check builds its message through two
 * private helpers before creating the response.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Extensoes;
using CALVONO.Consumer.Data.Entities;
using System.Linq;

namespace Consumer.Services.Extensoes
{
    public static class PedidoValidacao
    {
        /// <summary>
        /// Returns null for a null or empty message, so the result can be tested for null to mean
        /// success. With incluir true, message "X" and identifier 9 give "X: 9".
        /// </summary>
        private static string FormatarIdentificadorInternal(int identificador, bool incluir, string mensagem)
        {
            string msgFormatada = null;

            if (!string.IsNullOrEmpty(mensagem))
            {
                if (incluir)
                    msgFormatada = mensagem + $": {identificador}";
                else
                    msgFormatada = mensagem;
            }

            return msgFormatada;
        }

        public static IExecutionResponse VerificarAberto(this PEDIDOS self)
            => self.VerificarAberto(false);

        public static IExecutionResponse VerificarAberto(this PEDIDOS self, bool incluiIdentificador)
        {
            // Fails while the order has no closing date, which means this check requires a closed
            // order.
            if (self.DATAFECHAMENTO == null)
            {
                string mensagem = "Pedido não finalizado";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarFechado(this PEDIDOS self)
            => self.VerificarFechado(false);

        public static IExecutionResponse VerificarFechado(this PEDIDOS self, bool incluiIdentificador)
        {
            if (self.DATAFECHAMENTO != null)
            {
                string mensagem = "Pedido fechado";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarExcluido(this PEDIDOS self)
            => self.VerificarExcluido(false);

        public static IExecutionResponse VerificarExcluido(this PEDIDOS self, bool incluiIdentificador)
        {
            if (self.DATADELETE != null)
            {
                string mensagem = "Pedido excluído";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarContaSolicitada(this PEDIDOS self)
            => self.VerificarContaSolicitada(false);

        public static IExecutionResponse VerificarContaSolicitada(this PEDIDOS self, bool incluiIdentificador)
        {
            // Only OpcoesSN.Sim fails; any other stored value passes.
            if (self.CONTASOLICITADA == OpcoesSN.Sim)
            {
                string mensagem = "Conta solicitada!. Reabra o Pedido para incluir/alterar.";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarNotaEmitida(this PEDIDOS self)
            => self.VerificarNotaEmitida(false);

        public static IExecutionResponse VerificarNotaEmitida(this PEDIDOS self, bool incluiIdentificador)
        {
            // Only the value 1 counts as issued; any other value passes.
            if (self.NOTAEMITIDA == 1)
            {
                string mensagem = "Nota fiscal emitida";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarIntegracao(this PEDIDOS self)
            => self.VerificarIntegracao(false);

        public static IExecutionResponse VerificarIntegracao(this PEDIDOS self, bool incluiIdentificador)
        {
            // MeldaNia and DeliveryHub orders are locked as integrated. Ifood is not checked here.
            if (self.IsMeldaNia() || self.IsDeliveryHub())
            {
                string mensagem = "Pedido integrado";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        private static string VerificarDeliveryEntregaInternal(PEDIDOS pedido, bool incluiIdentificador)
        {
            string mensagem = null;

            // A missing DELIVERY is reported before the type code is read, so the type check never
            // dereferences null. This also catches orders with no delivery, which the
            // DELIVERY-level check in DeliveryValidacao cannot see.
            if (pedido.DELIVERY == null)
                mensagem = "Delivery não encontrado";
            else if (pedido.DELIVERY.CODIGOTIPOENTREGA != 1)
                mensagem = "Delivery não configurado para entrega no endereço";

            // Formatting runs even when no rule failed. The null message passes through unchanged
            // and signals success to the caller.
            mensagem = FormatarIdentificadorInternal(pedido.CODIGO, incluiIdentificador, mensagem);

            return mensagem;
        }

        public static IExecutionResponse VerificarDeliveryEntrega(this PEDIDOS self, bool incluiIdentificador)
        {
            var mensagem = VerificarDeliveryEntregaInternal(self, incluiIdentificador);

            if (mensagem != null)
                return new ExecutionResponse(false, mensagem);

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarProcessamentoMobilePendente(this PEDIDOS self)
            => self.VerificarProcessamentoMobilePendente(false);

        public static IExecutionResponse VerificarProcessamentoMobilePendente(this PEDIDOS self, bool incluiIdentificador)
        {
            // The array is rebuilt on every call. A TAG must equal one of these entries exactly to
            // count as pending.
            var etapasProcessamento = new string[]
            {
                "M-NV",
                "M-P2"
            };

            // The empty check lets a null or empty TAG pass without searching the array.
            if (!string.IsNullOrEmpty(self.TAG) && etapasProcessamento.Contains(self.TAG))
            {
                var mensagem = "Processamento Mobile Pendente";

                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }
    }
}
