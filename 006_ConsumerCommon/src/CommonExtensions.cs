namespace Consumer.Common
{
    /// <summary>
    /// Classe de extensão.
    /// </summary>
    public static class CommonExtensions
    {
        /// <summary>
        /// Verifica se o tipo de instalação é a principal.
        /// </summary>
        /// <param name="self">Instância do enumerador.</param>
        /// <returns>True se o tipo de instalação for principal.</returns>
        public static bool VerificarInstalacaoPrincipal(
            this TipoBuildEnum self)
        {
            // Local and RedeServidor both count as the main installation, which holds the
            // database; only RedeCliente counts as a client.
            return (self == TipoBuildEnum.Local 
                || self == TipoBuildEnum.RedeServidor);
        }

        /// <summary>
        /// Verifica se o tipo de instalação é cliente.
        /// </summary>
        /// <param name="self">Instância do enumerador.</param>
        /// <returns>True se o tipo de instalação for cliente.</returns>
        public static bool VerificarInstalacaoCliente(
            this TipoBuildEnum self)
        {
            // Any other value, including future enum members, is not treated as a client.
            return self == TipoBuildEnum.RedeCliente;
        }
    }
}
