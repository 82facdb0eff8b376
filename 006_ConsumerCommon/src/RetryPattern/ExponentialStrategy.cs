using Consumer.Abstractions.RetryPattern;
using System;

namespace Consumer.Common.RetryPattern
{
    /// <summary>
    /// Pause doubles with each attempt, starting at Delay and capped at MaxDelay.
    /// </summary>
    public class ExponentialStrategy : IRetryStrategy
    {
        /// <summary>
        /// Gets and sets the TRUE if the first execution failure has to happen inmediatly without any pause.
        /// </summary>
        public bool FirstFast { get; set; }

        /// <summary>
        /// Gets the maximum number of attempts that a retry strategy should take before returning the error.
        /// </summary>
        public Int32 MaxRetries { get; set; }

        /// <summary>
        /// Gets the delay between attempts.
        /// </summary>
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// Gets the max delay between attempts.
        /// </summary>
        public TimeSpan MaxDelay { get; set; }

        public TimeSpan GetPauseBetweenFailures(int attempt)
        {
            TimeSpan timeBetweenFailures;

            if (!FirstFast)
            {
                // Example: Delay 1 s gives 1, 2, 4, 8 s for attempts 1 to 4; with MaxDelay 5 s the
                // fourth becomes 5 s.
                timeBetweenFailures = TimeSpan.FromMilliseconds(Delay.TotalMilliseconds * Math.Pow(2, attempt - 1));
                // Without the cap, large attempt counts would grow the pause without limit; the
                // cap also bounds TimeSpan overflow.
                if (timeBetweenFailures > MaxDelay)
                {
                    timeBetweenFailures = MaxDelay;
                }
            }
            else
            {
                // With FirstFast no pause is returned for any attempt, not only the first.
                timeBetweenFailures = TimeSpan.Zero;
            }

            return timeBetweenFailures;
        }

        /// <summary>
        /// Exponential strategy.
        /// </summary>
        public ExponentialStrategy()
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="ExponentialStrategy"/> class.
        /// </summary>
        /// <param name="maxRetry">The maximum number of retry attempts.</param>
        /// <param name="delay">The initial maximum delay between retries.</param>
        /// <param name="maxDelay">The maximum delay between retries.</param>
        public ExponentialStrategy(int maxRetry, TimeSpan delay, TimeSpan maxDelay)
        {
            // FirstFast stays false unless set separately.
            this.MaxRetries = maxRetry;
            this.Delay = delay;
            this.MaxDelay = maxDelay;
        }
    }
}
