using System;

namespace Consumer.Abstractions.RetryPattern
{
    /// <summary>
    /// Decides whether an exception counts as transient, and so whether the retry executor should
    /// try again. Returning false for an exception means it is not retried.
    /// </summary>
    public interface IErrorDetectionStrategy
    {
        /// <summary>
        /// Retorna um valor lógico que indica se uma exceção não corresponde a um erro passivo de tratamento
        /// </summary>
        /// <param name="ex">A exceção</param>
        /// 
        bool IsTransient(Exception ex);
    }

    /// <summary>
    /// Generic form that judges an element of type T instead of an exception, for example a result
    /// value that should trigger another attempt.
    /// </summary>
    public interface IErrorDetectionStrategy<T>
    {
        /// <summary>
        /// Retorna um valor lógico que indica que um elemento não corresponde a um erro passivo de ser tratado
        /// </summary>
        /// <param name="element">O elemento a ser analisado</param>
        bool IsTransient(T element);
    }

    /// <summary>
    /// Representa uma estratégia de repetição
    /// </summary>
    public interface IRetryStrategy
    {
        /// <summary>
        /// Retorna um valor lógico que indica se a primeira tentativa de repetição deve ser a primeira execução
        /// </summary>
        bool FirstFast { get; set; }

        /// <summary>
        /// Retorna o número máximo de tentativas
        /// </summary>
        int MaxRetries { get; set; }

        /// <summary>
        /// Retorna o tempo mínimo de espera entre cada tentativa
        /// </summary>
        TimeSpan Delay { get; set; }

        /// <summary>Retorna o tempo de espera entre cada tentativa, baseado no número da tentativa corrente</summary>
        /// <param name="attempt">O número da tentativa corrente</param>
        TimeSpan GetPauseBetweenFailures(int attempt);
    }
}
