/*
 * Two extension checks on an order item: one for a delete date, and one for an item that is
 * already linked to a payment. Each has a shorthand overload that leaves out the item code. Both
 * return a failed response with a fixed message when their condition holds, and a default response
 * otherwise.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Extensoes
{
    public static class PedidoItemValidacao
    {
        public static IExecutionResponse VerificarExcluido(this ITENSPEDIDO self)
            => self.VerificarExcluido(false);

        public static IExecutionResponse VerificarExcluido(this ITENSPEDIDO self, bool incluiIdentificador)
        {
            if (self.DATADELETE != null)
            {
                string mensagem = "Item de pedido excluído";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }

        public static IExecutionResponse VerificarPagamento(this ITENSPEDIDO self)
            => self.VerificarPagamento(false);

        public static IExecutionResponse VerificarPagamento(this ITENSPEDIDO self, bool incluiIdentificador)
        {
            // Any non-null payment code counts, whether or not that payment is itself deleted.
            if (self.CODIGOPAGAMENTO != null)
            {
                string mensagem = "Item possui pagamento";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }
    }
}
