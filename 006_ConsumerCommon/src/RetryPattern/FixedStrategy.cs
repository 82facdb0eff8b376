using Consumer.Abstractions.RetryPattern;
using System;

namespace Consumer.Common.RetryPattern
{
    /// <summary>
    /// Provides the methods for use of fixed strategy retry mechanism.
    /// </summary>
    public class FixedStrategy : IRetryStrategy
    {
        /// <summary>
        /// Gets and sets the TRUE if the first execution failure has to happen inmediatly without any pause.
        /// </summary>
        public bool FirstFast { get; set; }
        /// <summary>
        /// Number of total attempts, including the first, before the executor gives up.
        /// </summary>
        public Int32 MaxRetries { get; set; }

        public TimeSpan Delay { get; set; }

        /// <summary>
        /// The attempt number is ignored; every pause is the same.
        /// </summary>
        public TimeSpan GetPauseBetweenFailures(int attempt)
        {
            var delay = this.Delay;
            if (FirstFast)
            {
                // FirstFast turns every pause into zero.
                delay = TimeSpan.Zero;
            }
            return delay;
        }

        /// <summary>
        /// Fixed strategy constructor.
        /// </summary>
        public FixedStrategy()
        {
        }

        /// <summary>
        /// Build the fixed strategy.
        /// </summary>
        /// <param name="maxRetry">Maximum of retries attempts.</param>
        /// <param name="delay">Delay between retries.</param>
        public FixedStrategy(int maxRetry, TimeSpan delay)
        {
            this.MaxRetries = maxRetry;
            this.Delay = delay;
        }
    }
}
