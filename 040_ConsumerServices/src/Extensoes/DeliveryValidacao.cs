/*
 * Three extension checks on a delivery: not set up for delivery to the address, status S, and
 * status F. Each check also has an overload that leaves out the order-code suffix. Each one builds
 * a message only when its condition holds and turns it into a failed response, and otherwise
 * returns a default response. The checks do not depend on each other, so callers combine them as
 * needed.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Extensoes
{
    public static class DeliveryValidacao
    {
        public static IExecutionResponse VerificarDeliveryEntrega(this DELIVERY self)
            => self.VerificarDeliveryEntrega(false);

        public static IExecutionResponse VerificarDeliveryEntrega(this DELIVERY self, bool incluiIdentificador)
        {
            string mensagem = null;

            // Any type code other than 1, including null, fails this check.
            if (self.CODIGOTIPOENTREGA != 1)
                mensagem = "Delivery não configurado para entrega no endereço";

            if (mensagem != null)
            {
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGOPEDIDO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarSaiuParaEntrega(this DELIVERY self)
            => self.VerificarSaiuParaEntrega(false);

        public static IExecutionResponse VerificarSaiuParaEntrega(this DELIVERY self, bool incluiIdentificador)
        {
            string mensagem = null;

            // This is an ordinal, case-sensitive comparison, so a lowercase or padded status does
            // not match.
            if (self.STATUS == "S")
                mensagem = "Status foi alterado para 'Saiu para Entrega'";

            if (mensagem != null)
            {
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGOPEDIDO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarFinalizadoEntregue(this DELIVERY self)
            => self.VerificarFinalizadoEntregue(false);

        public static IExecutionResponse VerificarFinalizadoEntregue(this DELIVERY self, bool incluiIdentificador)
        {
            string mensagem = null;

            // Same rule as the status S check above: only an exact "F" fails.
            if (self.STATUS == "F")
                mensagem = "Status foi alterado para 'Finalizado / Entregue'";

            if (mensagem != null)
            {
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGOPEDIDO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }
    }
}
