using System;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Abstractions.RetryPattern
{
    /// <summary>
    /// Runs operations under a retry strategy. The detection strategy decides through IsTransient
    /// whether a failure gets another attempt. onRetry receives the exception and an attempt number
    /// on each retry. The exception types in this namespace name two ways retrying can end:
    /// reaching the maximum number of attempts, or meeting an error that is not transient. Every
    /// overload takes the strategy, the detection and the callback in the same order. Only two
    /// async overloads accept a CancellationToken, so use those when the wait between attempts must
    /// be able to stop early. The generic overloads return the result of the attempt that succeeds.
    /// A maintainer adding an overload should keep this parameter order and the same onRetry
    /// signature so that callers stay uniform.
    /// </summary>
    public interface IRetryExecutor
    {
        #region [ Métodos síncronos ]
        /// <summary>
        /// Executa uma ação utilizando uma estratégia de repetição baseada em uma detecção de erros
        /// </summary>
        /// <param name="strategy">A estratégia de repetição</param>
        /// <param name="detection">A detecção de erros</param>
        /// <param name="operation">A ação a ser executada com estratégia de repetição</param>
        /// <param name="onRetry">A ação a ser executada a cada nova repetição</param>
        void Execute(IRetryStrategy strategy,
            IErrorDetectionStrategy detection,
            Action operation,
            Action<Exception, int> onRetry);

        /// <summary>
        /// Executa uma função utilizando uma estratégia de repetição baseada em uma detecção de erros
        /// </summary>
        /// <typeparam name="TResult">O tipo do valor resultante da função</typeparam>
        /// <param name="strategy">A estratégia de repetição</param>
        /// <param name="detection">A detecção de erros</param>
        /// <param name="operation">A função a ser executada com a estratégia de repetição</param>
        /// <param name="onRetry">A ação a ser executada a cada nova repetição</param>
        TResult Execute<TResult>(IRetryStrategy strategy,
            IErrorDetectionStrategy detection,
            Func<TResult> operation,
            Action<Exception, int> onRetry);
        #endregion

        #region [ Métodos assíncronos ]
        /// <summary>
        /// Executa uma tarefa utilizando uma estratégia de repetição baseada em uma detecção de erros
        /// </summary>
        /// <param name="strategy">A estratégia de repetição</param>
        /// <param name="detection">A detecção de erros</param>
        /// <param name="operation">A ação a ser executada com a estratégia de repetição</param>
        /// <param name="onRetry">A ação a ser executada a cada nova repetição</param>
        Task ExecuteAsync(IRetryStrategy strategy,
            IErrorDetectionStrategy detection,
            Func<Task> operation,
            Action<Exception, int> onRetry);

        /// <summary>
        /// Executa uma tarefa utilizando uma estratégia de repetição baseada em uma detecção de erros
        /// </summary>
        /// <param name="strategy">A estratégia de repetição</param>
        /// <param name="detection">A detecção de erros</param>
        /// <param name="operation">A ação a ser executada com a estratégia de repetição</param>
        /// <param name="onRetry">A ação a ser executada a cada nova repetição</param>
        /// <param name="cancellationToken">O token de cancelamento da tarefa</param>
        Task ExecuteAsync(IRetryStrategy strategy,
            IErrorDetectionStrategy detection,
            Func<Task> operation,
            Action<Exception, int> onRetry,
            CancellationToken cancellationToken);

        /// <summary>
        /// Executa uma tarefa utilizando uma estratégia de repetição baseada em uma detecção de erros
        /// </summary>
        /// <typeparam name="TResult">O tipo do resultado resultante da tarefa</typeparam>
        /// <param name="strategy">A estratégia de repetição</param>
        /// <param name="detection">A detecção de erros</param>
        /// <param name="operation">A ação a ser executada com a estratégia de repetição</param>
        /// <param name="onRetry">A ação a ser executada a cada nova repetição</param>
        Task<TResult> ExecuteAsync<TResult>(IRetryStrategy strategy,
            IErrorDetectionStrategy detection,
            Func<Task<TResult>> operation,
            Action<Exception, int> onRetry);

        /// <summary>
        /// Executa uma tarefa utilizando uma estratégia de repetição baseada em uma detecção de erros
        /// </summary>
        /// <typeparam name="TResult">O tipo do resultado resultante da tarefa</typeparam>
        /// <param name="strategy">A estratégia de repetição</param>
        /// <param name="detection">A detecção de erros</param>
        /// <param name="operation">A ação a ser executada com a estratégia de repetição</param>
        /// <param name="onRetry">A ação a ser executada a cada nova repetição</param>
        /// <param name="cancellationToken">O token de cancelamento da tarefa</param>
        Task<TResult> ExecuteAsync<TResult>(IRetryStrategy strategy,
            IErrorDetectionStrategy detection,
            Func<Task<TResult>> operation,
            Action<Exception, int> onRetry,
            CancellationToken cancellationToken);
        #endregion
    }
}
