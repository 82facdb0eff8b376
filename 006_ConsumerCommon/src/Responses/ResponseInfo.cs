using Consumer.Abstractions.Operations;

namespace Consumer.Common.Responses
{
    /// <summary>
    /// Resposta de informação.
    /// </summary>
    /// <typeparam name="T">Tipo do valor de retorno.</typeparam>
    public class ResponseInfo<T> : IResponseInfo<T>
    {
        /// <summary>
        /// Valor.
        /// </summary>
        public T Value { get; set; }
        /// <summary>
        /// Mensagem.
        /// </summary>
        public string Message { get; set; }
    }
}
