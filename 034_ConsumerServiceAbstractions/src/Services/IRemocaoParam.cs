namespace Consumer.ServiceAbstractions.Services
{
    /// <summary>
    /// Interface do objeto de parãmetro dos serviços de remoção.
    /// </summary>
    public interface IRemocaoParam
    {
        /// <summary>
        /// CodigoUsuario holds the user asking for the removal, and CodigoUsuarioAdmin the
        /// administrator tied to it.
        /// </summary>
        int CodigoUsuario { get; set; }

        int CodigoUsuarioAdmin { get; set; }

        /// <summary>
        /// Motivo para remover o registro.
        /// </summary>
        string Motivo { get; set; }
    }
}
