using System;

namespace DeliveryIntegration.Infra.CrossCutting.ExtensionMethods
{
    public static class CheckValueExtensions
    {
        /// <summary>
        /// Método que é capaz de verificar se determinado valores está entre outros dois
        /// </summary>
        /// <typeparam name="T">Tipo do parâmetro T, os 3 valores devem ser compáveis, por exemplo DateTime, Int, Double etc</typeparam>
        /// <param name="value">Valor que vai ser confrontado com o low e o high</param>
        /// <param name="low">Primeiro valor para verificação</param>
        /// <param name="high">Segundo valor para verificação</param>
        public static bool IsBetween<T>(this T value, T low, T high) where T : IComparable<T>
        {
            // Both bounds are inclusive. If low is greater than high, the result is always false.
            return value.CompareTo(low) >= 0 && value.CompareTo(high) <= 0;
        }
        public static bool IsNull(this object source)
        {
            return (source == null || source == null || source == DBNull.Value);
        }
    }
}
