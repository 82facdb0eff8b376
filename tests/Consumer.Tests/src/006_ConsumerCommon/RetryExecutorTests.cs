/*
 * Checks that RetryExecutor repeats an operation while the detection strategy treats its exception
 * as transient, stops after the attempt count of a FixedStrategy, and lets any other exception
 * through at once. Both tests share one strategy of three attempts with no delay between them, so
 * they never wait.
 */
using Consumer.Abstractions.RetryPattern;
using Consumer.Common.RetryPattern;
using Consumer.Common.RetryPattern.DetectionStrategies;
using System;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.ConsumerCommon
{
    public class RetryExecutorTests
    {
        /// <summary>
        /// The tests bear out 3 as the total number of calls: three failing calls end the run, and
        /// no fourth call is made.
        /// </summary>
        private static readonly FixedStrategy TresTentativas = new FixedStrategy(3, TimeSpan.Zero);

        [Fact]
        public void TransientErrorIsRetriedUntilTheOperationSucceeds()
        {
            var tentativas = 0;
            var retries = 0;
            // The callback gets the exception and the retry number; it keeps only the last number
            // it was given.
            var resultado = new RetryExecutor(null).Execute(TresTentativas, new MathDetectionStrategy(), () =>
            {
                // Trace: calls 1 and 2 throw DivideByZeroException, which MathDetectionStrategy
                // accepts as transient, and call 3 returns 42.
                if (++tentativas < 3) throw new DivideByZeroException();
                return 42;
            }, (ex, n) => retries = n);

            Assert.Equal(42, resultado);
            Assert.Equal(3, tentativas);
            // Two failures give two retries, the last numbered 2, so the callback runs once per
            // failed call and not for the call that succeeds.
            Assert.Equal(2, retries);
        }

        [Fact]
        public async Task TransientErrorPastMaxRetriesAndOtherErrorsAreRethrown()
        {
            var executor = new RetryExecutor(null);
            var tentativas = 0;
            // On the async path all three calls fail. The executor then throws
            // RetryMaxAttemptsException, with the last DivideByZeroException as its inner
            // exception.
            var max = await Assert.ThrowsAsync<RetryMaxAttemptsException>(() => executor.ExecuteAsync(TresTentativas, new MathDetectionStrategy(),
                () => { tentativas++; throw new DivideByZeroException(); }, null));
            Assert.IsType<DivideByZeroException>(max.InnerException);
            Assert.Equal(3, tentativas);

            // The counter is shared with the first scenario, so it is reset before the second one.
            tentativas = 0;
            // InvalidOperationException is not transient for MathDetectionStrategy, so it escapes
            // unchanged after a single call.
            Assert.Throws<InvalidOperationException>(() => executor.Execute(TresTentativas, new MathDetectionStrategy(),
                () => { tentativas++; throw new InvalidOperationException(); }, null));
            Assert.Equal(1, tentativas);
        }
    }
}
