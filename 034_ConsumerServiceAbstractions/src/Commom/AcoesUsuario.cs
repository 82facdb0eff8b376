namespace Consumer.ServiceAbstractions.Commom
{
    /// <summary>
    /// Tipos de ações dos usuários.
    /// </summary>
    public enum AcoesUsuario
    {
        /// <summary>
        /// Sucesso
        /// </summary>
        Sucesso = 0,

        /// <summary>
        /// Cancelamento
        /// </summary>
        Cancelamento = 1
    }
}
