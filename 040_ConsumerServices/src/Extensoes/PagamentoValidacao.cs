/*
 * A single extension check that fails with a fixed message when a payment has a delete date,
 * optionally followed by the payment code. Otherwise it returns a default response.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Extensoes
{
    public static class PagamentoValidacao
    {
        public static IExecutionResponse VerificarExcluido(this PAGAMENTOS self)
            => self.VerificarExcluido(false);

        public static IExecutionResponse VerificarExcluido(this PAGAMENTOS self, bool incluiIdentificador)
        {
            if (self.DATADELETE != null)
            {
                string mensagem = "Pagamento excluído";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }
    }
}
