/*
 * Turns a list of validation messages into one response. An empty list gives a default response;
 * otherwise the result is a failed response that carries the whole list in ErrorMessages under a
 * summary message. The overloads only choose between the default summary and a custom one, or
 * allow a single message to be returned on its own.
 */
using Consumer.CommonObjects.Responses;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Extensoes
{
    public static class ValidacaoExtensions
    {
        private const string MSG = "Existem validações";

        private static IExecutionResponse CriarResponseInternal(bool resumirSeApenasUma, string mensagem, List<string> validacoes)
        {
            // The list must be non-null; an empty list means every validation passed.
            if (!validacoes.Any())
                return new ExecutionResponse();

            // With summarizing on, a one-item list such as ["Pedido fechado"] returns that text as
            // the message and sets no ErrorMessages.
            if (resumirSeApenasUma && validacoes.Count == 1)
                return new ExecutionResponse(false, validacoes.FirstOrDefault());

            // A null custom message falls back to MSG.
            return new ExecutionResponse(false, mensagem ?? MSG)
            {
                ErrorMessages = validacoes
            };
        }

        public static IExecutionResponse CriarResponse(this List<string> validacoes)
            => CriarResponseInternal(false, MSG, validacoes);

        public static IExecutionResponse CriarResponse(this List<string> validacoes, string mensagem)
            => CriarResponseInternal(false, mensagem, validacoes);

        public static IExecutionResponse CriarResponse(this List<string> validacoes, bool resumirSeSomenteUma)
            => CriarResponseInternal(resumirSeSomenteUma, MSG, validacoes);
    }
}
