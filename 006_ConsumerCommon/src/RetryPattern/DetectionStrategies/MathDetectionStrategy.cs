using Consumer.Abstractions.RetryPattern;
using System;

namespace Consumer.Common.RetryPattern.DetectionStrategies
{
    /// <summary>
    /// Estratégia para detecção de erro matemático.
    /// </summary>
    public class MathDetectionStrategy : IErrorDetectionStrategy
    {
        /// <summary>
        /// Verifica se o erro é transient.
        /// </summary>
        /// <param name="ex">Erro.</param>
        /// <returns>True se for transient.</returns>
        public bool IsTransient(Exception ex)
        {
            // Only division by zero is transient; every other error is rethrown on its first
            // occurrence.
            var transient = false;
            if (ex is DivideByZeroException)
            {
                transient = true;
            }
            return transient;
        }
    }
}
