namespace Consumer.Abstractions.Operations
{
    /// <summary>
    /// Representa o status final de uma operaÃ§Ã£o
    /// </summary>
    public enum OperationStatus
    {
        /// <summary>
        /// Indeterminado
        /// </summary>
        None,

        /// <summary>
        /// Sucesso na operaÃ§Ã£o
        /// </summary>
        Success,

        /// <summary>
        /// Erro na operaÃ§Ã£o
        /// </summary>
        Error,

        /// <summary>
        /// OperaÃ§Ã£o abortada
        /// </summary>
        Abort,
    }
}
