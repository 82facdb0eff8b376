using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// Helpers para validar resultados de chamadas à API de Licenciamento.
    ///
    /// Esta classe oferece métodos de extensão utilizados por serviços que consomem a API
    /// para normalizar a verificação de sucesso e propagação de erros.
    /// </summary>
    public static class ApiResponseResultExtensions
    {
        /// <summary>
        /// Lança uma exceção caso o resultado da requisição tenha erro ou não seja considerado um sucesso.
        ///
        /// Comportamento:
        /// - Se <c>self.Exception</c> não for nulo, lança essa exceção.
        /// - Se <c>self.Success</c> for false, lança <see cref="Exception"/> com a mensagem
        ///   contida em <c>self.Message</c> (ou uma mensagem padrão caso seja nula).
        /// </summary>
        /// <typeparam name="T">Tipo do payload da resposta.</typeparam>
        /// <param name="self">Instância de <see cref="ApiResponseResult{T}"/>.</param>
        /// <exception cref="Exception">Quando a requisição indicar falha (ex.: self.Success == false).</exception>
        public static void ThrowExceptionWhenHasNoSuccess<T>(this ApiResponseResult<T> self)
        {
            // A stored exception wins over Success, so a result holding an exception throws it
            // even when Success is true.
            if (self.Exception != null)
            {
                throw self.Exception;
            }

            // Reached only without a stored exception; a null Message becomes "N/A" so the thrown
            // text is never empty.
            if (!self.Success)
            {
                throw new Exception($"Erro na requisição: {(self.Message ?? "N/A")}");
            }
        }
    }
}
