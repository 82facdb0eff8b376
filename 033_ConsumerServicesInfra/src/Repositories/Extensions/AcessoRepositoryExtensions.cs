/*
 * Lets callers check a permission with the Permissoes enum. The value is cast to its int code and
 * passed to the repository's int-based overload.
 */
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Consumer.Data.Enumeradores;


namespace Consumer.Services.Infra.Repositories.Extensions
{
    public static class AcessoRepositoryExtensions
    {
        public static bool VerificarPermissao(this IAcessoRepository self, int codUsuario, Permissoes permissao)
        {
            int codPermissao = (int)permissao;
            return self.VerificarPermissao(codUsuario, codPermissao);
        }
    }
}
