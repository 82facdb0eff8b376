/*
 * Authenticates a login and password, saves a user's remember-password choice, and checks whether
 * a user, given by code or by login, holds a permission or is admin.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Credenciais.AcessoModels;
using CALVONO.Consumer.Data.Enumeradores;

namespace Consumer.ServiceAbstractions.Services.Credenciais;

public interface IAcessoService
{
    SingleResponse<AutenticacaoInfo> Autenticar(string login, string senha);
    IExecutionResponse MemorizarSenha(int codUsuario, bool opcao);
    SingleResponse<bool> VerificarPermissaoOuAdmin(int codUsuario, Permissoes permissao);
    SingleResponse<bool> VerificarPermissaoOuAdmin(string login, Permissoes permissao);
}
