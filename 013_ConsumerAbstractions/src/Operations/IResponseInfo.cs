namespace Consumer.Abstractions.Operations
{
    /// <summary>
    /// Representa informações extras sobre um resultado de uma operação
    /// </summary>
    public interface IResponseInfo<T>
    {
        /// <summary>
        /// Retorna o valor resultante de uma operação
        /// </summary>
        T Value { get; set; }

        /// <summary>
        /// Retorna a mensagem do resultado da operação
        /// </summary>
        string Message { get; set; }
    }
}
