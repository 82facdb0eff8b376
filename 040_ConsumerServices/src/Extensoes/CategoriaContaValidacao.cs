/*
 * Extension checks on an account category. They return a failed response with a message when
 * EXCLUIDAEM is set, optionally followed by the category code, and a default response otherwise.
 */
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Extensoes
{
    public static class CategoriaContaValidacao
    {
        public static IExecutionResponse VerificarExcluida(this CATEGORIACONTAS self)
            => self.VerificarExcluida(false);

        public static IExecutionResponse VerificarExcluida(this CATEGORIACONTAS self, bool incluiIdentificador)
        {
            if (self.EXCLUIDAEM != null)
            {
                string mensagem = "Categoria excluída";
                if (incluiIdentificador)
                    mensagem += $": {self.CODIGO}";

                return new ExecutionResponse(false, mensagem);
            }

            return new ExecutionResponse();
        }
    }
}
