/*
 * Shows the retry flow end to end: a division that can throw DivideByZeroException runs through
 * RetryExecutor with a fixed two-attempt strategy and a detection strategy that treats only that
 * exception as transient. Any failure is wrapped in a SingleResponse instead of propagating.
 */
using Consumer.Abstractions.RetryPattern;
using Consumer.Common.RetryPattern.DetectionStrategies;
using Consumer.CommonObjects.Responses;
using System;

namespace Consumer.Common.RetryPattern
{
    internal class ExemploRetry
    {
        /// <summary>
        /// Método que divide dois números e está sujeito a erro de divisão por zero.
        /// </summary>
        /// <param name="valA">Número A.</param>
        /// <param name="valB">Número B.</param>
        private decimal Dividir(int valA, int valB)
        {
            // Integer division runs before the widening to decimal, so 7 and 2 give 3.
            return valA / valB;
        }

        private SingleResponse<decimal> TesteCalcular(int valA, int valB)
        {
            SingleResponse<decimal> resposta = null;
            IRetryStrategy estrategiaDeRetentativa = new FixedStrategy(2, TimeSpan.FromSeconds(2));
            IErrorDetectionStrategy estrategiaDeteccaoErro = new MathDetectionStrategy();
            IRetryExecutor executorRetentativa = new RetryExecutor(null);

            try
            {
                resposta = new SingleResponse<decimal>(executorRetentativa.Execute<decimal>(
                    estrategiaDeRetentativa,
                    estrategiaDeteccaoErro,
                    () => Dividir(valA, valB), null)
               );
            }
            catch (RetryMaxAttemptsException ex)
            {
                // With valB 0: attempt 1 throws and waits 2 seconds, then attempt 2 throws and
                // reaches MaxRetries 2, landing here.
                resposta = new SingleResponse<decimal>(ex);
            }
            catch (Exception ex)
            {
                resposta = new SingleResponse<decimal>(ex);
            }

            return resposta;
        }
    }
}
