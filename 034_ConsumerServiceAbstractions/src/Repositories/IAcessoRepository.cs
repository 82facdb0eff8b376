using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.ServiceAbstractions.Repositories.Acesso;

namespace Consumer.ServiceAbstractions.Repositories
{
    /// <summary>
    /// Interface do modelo de dados de Acesso
    /// </summary>
    public interface IAcessoRepository : IRepository
    {
        /// <summary>
        /// Returns the admin info for the user.
        /// </summary>
        UsuarioInfo VerificarAdministrador(int codUsuario);
        bool VerificarPermissao(int codUsuario, int codPermissao);
    }
}
