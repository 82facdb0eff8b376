namespace Consumer.ServiceAbstractions.Repositories.Acesso
{
    /// <summary>
    /// Info para verificar o administrador
    /// </summary>
    public class UsuarioInfo
    {
        #region PROPRIEDADES
        /// <summary>
        /// Código do administrador
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Tipo do usuário
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        /// Flag indicando se usuário está ativo ou não
        /// </summary>
        public string Ativo { get; set; }
        #endregion
    }
}
