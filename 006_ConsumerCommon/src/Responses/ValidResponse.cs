using Consumer.Abstractions.Operations;

namespace Consumer.Common.Responses
{
    /// <summary>
    /// Resposta de validação.
    /// </summary>
    public class ValidResponse : IResponseInfo<bool>
    {
        /// <summary>
        /// Valor.
        /// </summary>
        public bool Value { get; set; }

        /// <summary>
        /// Mensagem.
        /// </summary>
        public string Message { get; set; }
    }
}
