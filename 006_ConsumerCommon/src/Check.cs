using System;

namespace Consumer.Common
{
    /// <summary>
    /// Classe de verificação.
    /// </summary>
    public class Check
    {
        /// <summary>
        /// Verifica se o objeto é nulo.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto.</typeparam>
        /// <param name="value">Instância do objeto.</param>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <returns>Instância do objeto.</returns>
        public static T NotNull<T>(T value, string parameterName)
            where T : class
        {
            // Reference types only; the struct overload below handles nullable values, so both
            // share one name.
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }

            // Returns the same instance so callers can validate and assign in one expression.
            return value;
        }

        /// <summary>
        /// Verifica se a variável é nula.
        /// </summary>
        /// <typeparam name="T">Tipo da variável.</typeparam>
        /// <param name="value">Variável.</param>
        /// <param name="parameterName">Nome do parâmetro.</param>
        /// <returns>Retorna o valor se o mesmo não for nulo.</returns>
        public static T? NotNull<T>(T? value, string parameterName)
            where T: struct
        {
            // Only the nullable form is accepted; a plain struct can never be null and would not
            // bind here.
            if(!value.HasValue)
            {
                throw new ArgumentNullException(parameterName);
            }
            // Returns the nullable itself, not its Value, so callers still unwrap it.
            return value;
        }
    }
}
