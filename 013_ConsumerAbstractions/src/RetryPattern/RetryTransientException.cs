using System;

namespace Consumer.Abstractions.RetryPattern
{
    /// <summary>
    /// A exceção se refere ao atingimento do número máximo de tentativas do mecanismo de repetição.
    /// </summary>
    public class RetryMaxAttemptsException : Exception
    {
        /// <summary>
        /// Parameterless form carries no message or cause; use the other constructor to keep the
        /// last failure as the inner exception.
        /// </summary>
        public RetryMaxAttemptsException() : base() { }

        /// <summary>
        /// The inner exception should hold the failure of the final attempt, so callers can see why
        /// retries stopped.
        /// </summary>
        public RetryMaxAttemptsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A exceção se refere a um erro não transitório, que não é tratado pelo mecanismo de repetição.
    /// </summary>
    public class RetryNotTransientException : Exception
    {
        /// <summary>
        /// Parameterless form carries no cause; prefer the other constructor so the original
        /// failure is kept.
        /// </summary>
        public RetryNotTransientException() : base() { }

        /// <summary>
        /// The inner exception should hold the failure that was judged not transient.
        /// </summary>
        public RetryNotTransientException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
