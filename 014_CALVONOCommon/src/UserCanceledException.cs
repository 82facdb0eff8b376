using System;

namespace CALVONO.Common
{
    /// <summary>
    /// Exceção lançada quando não é possível ou o usuário cancela um processo.
    /// </summary>
    public class UserCanceledException : ApplicationException
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="UserCanceledException"/>.
        /// </summary>
        /// <param name="message">Mensagem que descreve a exceção</param>
        public UserCanceledException(String message)
            : base(message)
        { }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="UserCanceledException"/>.
        /// </summary>
        /// <param name="message">Mensagem que descreve a exceção</param>
        /// <param name="innerException">Exceção interna</param>
        public UserCanceledException(String message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
