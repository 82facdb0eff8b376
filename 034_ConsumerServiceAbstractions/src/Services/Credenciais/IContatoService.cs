/*
 * Declares reads for contacts, delivery staff, collaborators, users and delivery clients, each
 * wrapped in SingleResponse or ListResponse. IEnderecoService, declared alongside it, lists the
 * addresses of one contact.
 */
using System;
using System.Collections.Generic;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Credenciais;

public interface IContatoService
{
    SingleResponse<ContatoDto> Selecionar(int codContato);
    SingleResponse<ContatoDto> SelecionarEntregador(int codContato);
    ListResponse<KeyValuePair<int, string>> ListarColaboradoresChaveValor(FuncoesColaborador? funcao);
    SingleResponse<ContatoDto> SelecionarPrimeiroPorTipo(string tipo);
    SingleResponse<UsuarioViewModel> SelecionarUsuario(int codUsuario);
    SingleResponse<UsuarioViewModel> SelecionarUsuario(string login);
    SingleResponse<UsuarioInfoViewModel> SelecionarUsuarioInfo(int codUsuario);
    SingleResponse<UsuarioInfoViewModel> SelecionarUsuarioInfo(string login);
    ListResponse<UsuarioViewModel> ListarUsuarios();
    /// <summary>
    /// The count is nullable, so a successful response may carry no number at all.
    /// </summary>
    SingleResponse<int?> ContarUsuariosAtivos();
    SingleResponse<bool> VerificarEntregadorAtivo(int codContato);
    /// <summary>
    /// dataRef is nullable, so callers may call this without a reference date.
    /// </summary>
    ListResponse<ClienteSearchView> ListarClientesDelivery(DateTime? dataRef);
}

public interface IEnderecoService
{
    ListResponse<EnderecoDto> Listar(int codContato);
}
