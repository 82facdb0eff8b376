using Consumer.Abstractions.RetryPattern;
using Consumer.CommonObjects.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Consumer.Common.RetryPattern
{
    /// <summary>
    /// Executor do novo tentativa.
    /// </summary>
    public class RetryExecutor : IRetryExecutor
    {
        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="logger">Logger.</param>
        public RetryExecutor(ILogger logger)
        {
            this.Logger = logger;
        }

        /// <summary>
        /// Runs the operation until it succeeds, fails with a non-transient error, or reaches
        /// MaxRetries attempts.
        /// </summary>
        private T ExecuteInternal<T>(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Func<T> operation, Action<Exception, int> onRetry)
        {
            var result = default(T);

            var attempts = 0;
            do
            {
                TimeSpan pause;
                try
                {
                    attempts++;
                    result = operation();
                }
                catch (Exception ex)
                {
                    // Non-transient errors are rethrown at once with their original stack trace.
                    if (!detection.IsTransient(ex))
                    {
                        throw;
                    }

                    // Equality check: MaxRetries zero or negative never matches, so transient
                    // errors would be retried without end.
                    if (attempts == strategy.MaxRetries)
                    {
                        throw new RetryMaxAttemptsException(string.Format("Max retry attempts: {0}", strategy.MaxRetries), ex);
                    }

                    pause = strategy.GetPauseBetweenFailures(attempts);
                    // In this synchronous path FirstFast replaces the strategy's zero pause with a
                    // fixed one second; the async path does not do this.
                    if (strategy.FirstFast)
                    {
                        pause = TimeSpan.FromSeconds(1);
                    }
                    // Blocks the calling thread for the whole pause.
                    Thread.Sleep(pause);

                    // The callback runs after the pause and before the next attempt, with the
                    // count of attempts so far.
                    if (onRetry != null)
                    {
                        onRetry(ex, attempts);
                    }

                    // Only a successful attempt reaches the break below.
                    continue;
                }
                break;

            } while (true);

            return result;
        }

        /// <summary>
        /// Async counterpart; the pause does not block a thread and can be cancelled by the token.
        /// </summary>
        private async Task<T> ExecuteInternalAsync<T>(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Func<Task<T>> operation, Action<Exception, int> onRetry, CancellationToken cancellationToken)
        {
            var attempts = 0;
            T result;

            do
            {
                try
                {
                    attempts++;
                    result = await operation();
                    break;
                }
                catch (Exception ex)
                {
                    if (!detection.IsTransient(ex))
                    {
                        throw;
                    }

                    if (attempts == strategy.MaxRetries)
                    {
                        throw new RetryMaxAttemptsException(
                            string.Format("Max retry attempts: {0}", strategy.MaxRetries), ex);
                    }

                    // Cancellation during the pause throws TaskCanceledException, which ends the
                    // loop without a RetryMaxAttemptsException.
                    await Task.Delay(strategy.GetPauseBetweenFailures(attempts), cancellationToken);
                    if (onRetry != null)
                    {
                        onRetry(ex, attempts);
                    }
                }
            }
            while (true);

            return result;
        }

        /// <summary>
        /// Execute the retry strategy default.
        /// </summary>
        /// <param name="strategy">Strategy to be used.</param>
        /// <param name="detection">Error detection strategy.</param>
        /// <param name="operation">Operation to be retried if it is necessary.</param>
        public void Execute(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Action operation, Action<Exception, int> onRetry = null)
        {
            // Only the operation is checked; a null strategy or detection fails at first use.
            Check.NotNull(operation, nameof(operation));

            ExecuteInternal(
                strategy, detection,
                () =>
                {
                    operation();
                    // Wraps the action as a function so both forms share the same retry loop.
                    return default(object);
                }, onRetry);
        }

        /// <summary>
        /// Execute the retry strategy for return value operation.
        /// </summary>
        /// <typeparam name="T">Returnvalue for the <see cref="operation"/>.</typeparam>
        /// <param name="strategy">Strategy to be used.</param>
        /// <param name="detection">Error detection strategy.</param>
        /// <param name="operation">Operation to be retried if it is necessary.</param>
        /// <returns>Return value for the <see cref="operation"/>.</returns>
        public T Execute<T>(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Func<T> operation, Action<Exception, int> onRetry = null)
        {
            Check.NotNull(operation, nameof(operation));

            return ExecuteInternal(strategy, detection, operation, onRetry);
        }

        /// <summary>
        /// Execute the retry strategy default in an asynchronous way.
        /// </summary>
        /// <param name="strategy">Strategy to be used.</param>
        /// <param name="detection">Error detection strategy.</param>
        /// <param name="operation">Operation to be retried if it is necessary.</param>
        public Task ExecuteAsync(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Func<Task> operation, Action<Exception, int> onRetry)
        {
            Check.NotNull(operation, nameof(operation));

            // This token comes from a new source that nobody holds, so it never cancels.
            var cancellationToken = new CancellationTokenSource().Token;

            return ExecuteInternalAsync(
                strategy, detection,
                async () =>
                {
                    await operation();
                    return true;
                }, onRetry, cancellationToken);
        }

        /// <summary>
        /// Execute the retry strategy default in an asynchronous way with cancellation token.
        /// </summary>
        /// <param name="strategy">Strategy to be used.</param>
        /// <param name="detection">Error detection strategy.</param>
        /// <param name="operation">Operation to be retried if it is necessary.</param>
        /// <param name="cancellationToken">Cancellation token to be used.</param>
        public Task ExecuteAsync(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Func<Task> operation, Action<Exception, int> onRetry, CancellationToken cancellationToken)
        {
            Check.NotNull(operation, nameof(operation));
            // An already cancelled token throws before the first attempt.
            cancellationToken.ThrowIfCancellationRequested();

            return ExecuteInternalAsync(
                strategy, detection,
                async () =>
                {
                    await operation();
                    return true;
                }, onRetry, cancellationToken);
        }

        /// <summary>
        /// Execute the retry strategy for return value operation in an asynchronous way.
        /// </summary>
        /// <typeparam name="TResult">Returnvalue for the <see cref="operation"/>.</typeparam>
        /// <param name="strategy">Strategy to be used.</param>
        /// <param name="detection">Error detection strategy.</param>
        /// <param name="operation">Operation to be retried if it is necessary.</param>
        /// <returns>Return value for the <see cref="operation"/>.</returns>
        public Task<TResult> ExecuteAsync<TResult>(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Func<Task<TResult>> operation, Action<Exception, int> onRetry)
        {
            Check.NotNull(operation, nameof(operation));

            var cancellationToken = new CancellationTokenSource().Token;

            return ExecuteInternalAsync(
                strategy, detection, operation, onRetry, cancellationToken);
        }

        /// <summary>
        /// Execute the retry strategy for return value operation in an asynchronous way with cancellation token.
        /// </summary>
        /// <typeparam name="TResult">Returnvalue for the <see cref="operation"/>.</typeparam>
        /// <param name="strategy">Strategy to be used.</param>
        /// <param name="detection">Error detection strategy.</param>
        /// <param name="operation">Operation to be retried if it is necessary.</param>
        /// <param name="cancellationToken">Cancellation token to be used.</param>
        /// <returns>Return value for the <see cref="operation"/>.</returns>
        public Task<TResult> ExecuteAsync<TResult>(
            IRetryStrategy strategy, IErrorDetectionStrategy detection,
            Func<Task<TResult>> operation, Action<Exception, int> onRetry, CancellationToken cancellationToken)
        {
            Check.NotNull(operation, nameof(operation));
            cancellationToken.ThrowIfCancellationRequested();

            return ExecuteInternalAsync(strategy, detection, operation, onRetry, cancellationToken);
        }
    }
}
