/*
 * Reads contacts and users through the repositories on Options.Unit and returns every result
 * wrapped in a SingleResponse or ListResponse, so exceptions do not escape to the caller. Contact
 * lookups use the Contato repository and MapperContato, while user lookups build EF filter objects
 * over USUARIOS and map rows with MapperUsuario. The contact methods catch ResponseException
 * first, logging its Response and converting it to their own response type, and wrap any other
 * exception in the response. The user methods instead turn a RuleValidationException into a failed
 * response carrying its message, and ContarUsuariosAtivos wraps any exception. Logging is skipped
 * whenever Logger is null.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Services.Credenciais;
using Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Credenciais
{
    /// <summary>
    /// Each public method opens its own try block, queries Options.Unit and returns a response
    /// object, so callers check the response rather than catching exceptions.
    /// </summary>
    public class ContatoService : ServiceUnit, IContatoService
    {
        public SingleResponse<ContatoDto> Selecionar(int codContato)
        {
            try
            {
                // Find looks the contact up by key; a null result becomes a
                // RuleValidationException with PadraoRes.NaoLocalizado formatted with the code, so
                // a missing contact ends as a failed response, never a null DTO.
                var cnt = Options.Unit.Contato.Find(codContato);
                if (cnt == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codContato));
                else
                    return new SingleResponse<ContatoDto>(MapperContato.Map(cnt));
            }
            catch (ResponseException exRes)
            {
                // The Response carried by the exception is converted to this method's response
                // type, so its outcome reaches the caller unchanged.
                Logger?.WriteResponse(exRes.Response);
                return exRes.Response.ToSingleResponse<ContatoDto>();
            }
            catch (Exception ex)
            {
                // Any other exception is logged and wrapped whole in the response.
                Logger?.WriteException(ex);
                return new SingleResponse<ContatoDto>(ex);
            }
        }

        public SingleResponse<ContatoDto> SelecionarEntregador(int codContato)
        {
            try
            {
                // Asks for a collaborator with this code, passing true and the Delivery function
                // code; a null result gives the same not-found message as Selecionar.
                var entregador = Options.Unit.Contato.SelecionarColaborador(codContato, true, (int)FuncoesColaborador.Delivery);
                if (entregador == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codContato));
                else
                    return new SingleResponse<ContatoDto>(MapperContato.Map(entregador));
            }
            catch (ResponseException exRes)
            {
                Logger?.WriteResponse(exRes.Response);
                return exRes.Response.ToSingleResponse<ContatoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ContatoDto>(ex);
            }
        }

        public ListResponse<KeyValuePair<int, string>> ListarColaboradoresChaveValor(FuncoesColaborador? funcao)
        {
            try
            {
                // A null funcao gives ativo true and funcaoInt null; Delivery gives ativo false
                // and funcaoInt (int)Delivery; any other function gives true plus its integer
                // code.
                var ativo = funcao != FuncoesColaborador.Delivery;
                int? funcaoInt = null;
                if (funcao.HasValue)
                    funcaoInt = (int)funcao;
                var lstContatos = Options.Unit.Contato.ListarColaboradores(ativo, funcaoInt);
                var lstRetorno = new List<KeyValuePair<int, string>>();
                // Each row becomes a pair of its CODIGO and NOME, in the repository's order; an
                // empty list yields an empty, successful response.
                lstContatos.ForEach(r =>
                {
                    var elto = new KeyValuePair<int, string>(r.CODIGO, r.NOME);
                    lstRetorno.Add(elto);
                });
                return new ListResponse<KeyValuePair<int, string>>(lstRetorno);
            }
            catch (ResponseException exRes)
            {
                Logger?.WriteResponse(exRes.Response);
                return exRes.Response.ToListResponse<KeyValuePair<int, string>>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<KeyValuePair<int, string>>(ex);
            }
        }

        public SingleResponse<int?> ContarUsuariosAtivos()
        {
            try
            {
                // Counts only rows whose ATIVO is OpcoesSN.Sim; failures are not logged here, only
                // wrapped.
                var filtro = new EFFilterParam<CALVONO.Consumer.Data.Entities.USUARIOS>();
                filtro.Filter = (r => r.ATIVO == OpcoesSN.Sim);
                return new SingleResponse<int?>(Options.Unit.Usuario.Count(filtro));
            }
            catch (Exception ex)
            {
                return new SingleResponse<int?>(ex);
            }
        }

        public SingleResponse<UsuarioViewModel> SelecionarUsuario(int codUsuario)
        {
            try
            {
                var filtro = new EFFilterParam<CALVONO.Consumer.Data.Entities.USUARIOS>();
                // Matches on CODIGO alone, so unlike the login overload and SelecionarUsuarioInfo
                // this also returns users whose ATIVO is not Sim; a miss raises
                // DBKeyNotFoundException with the code as text.
                filtro.Filter = (r => r.CODIGO == codUsuario);
                var usuario = Options.Unit.Usuario.FindFirst(filtro) ?? throw new Common.Db.DBKeyNotFoundException(codUsuario.ToString());
                return new SingleResponse<UsuarioViewModel>(MapperUsuario.Map(usuario));
            }
            catch (RuleValidationException exRule)
            {
                // A RuleValidationException becomes a failed response carrying only its message;
                // every other exception is wrapped whole below.
                return new SingleResponse<UsuarioViewModel>(false, exRule.Message);
            }
            catch (Exception ex)
            {
                return new SingleResponse<UsuarioViewModel>(ex);
            }
        }

        public SingleResponse<UsuarioViewModel> SelecionarUsuario(string login)
        {
            try
            {
                var filtro = new EFFilterParam<CALVONO.Consumer.Data.Entities.USUARIOS>();
                // The login must also belong to an active user. KeyNotFoundException is a BCL
                // type, not a RuleValidationException, so a miss lands in the general catch and is
                // logged there.
                filtro.Filter = (r => r.LOGIN == login && r.ATIVO == OpcoesSN.Sim);
                var usuario = Options.Unit.Usuario.FindFirst(filtro) ?? throw new KeyNotFoundException(login);
                return new SingleResponse<UsuarioViewModel>(MapperUsuario.Map(usuario));
            }
            catch (RuleValidationException exRule)
            {
                Logger?.WriteException(exRule);
                return new SingleResponse<UsuarioViewModel>(false, exRule.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<UsuarioViewModel>(ex);
            }
        }

        public SingleResponse<UsuarioInfoViewModel> SelecionarUsuarioInfo(int codUsuario)
        {
            try
            {
                var filtro = new EFFilterParam<CALVONO.Consumer.Data.Entities.USUARIOS>();
                // Requires an active user, so an existing but inactive code gives the not-found
                // exception here while SelecionarUsuario(int) would return it.
                filtro.Filter = (r => r.CODIGO == codUsuario && r.ATIVO == OpcoesSN.Sim);
                var usuario = Options.Unit.Usuario.FindFirst(filtro) ?? throw new Common.Db.DBKeyNotFoundException(codUsuario.ToString());
                return new SingleResponse<UsuarioInfoViewModel>(MapperUsuario.MapToUsuarioInfoViewModel(usuario));
            }
            catch (RuleValidationException exRule)
            {
                return new SingleResponse<UsuarioInfoViewModel>(false, exRule.Message);
            }
            catch (Exception ex)
            {
                return new SingleResponse<UsuarioInfoViewModel>(ex);
            }
        }

        public SingleResponse<UsuarioInfoViewModel> SelecionarUsuarioInfo(string login)
        {
            try
            {
                var filtro = new EFFilterParam<CALVONO.Consumer.Data.Entities.USUARIOS>();
                filtro.Filter = (r => r.LOGIN == login && r.ATIVO == OpcoesSN.Sim);
                // FindFirst runs twice with the same filter: this first call decides the not-found
                // case, carrying the login, and the throw on the second call fires only if that
                // query finds nothing after the first did.
                if (Options.Unit.Usuario.FindFirst(filtro) == null)
                    throw new Common.Db.DBKeyNotFoundException(login);
                var usuario = Options.Unit.Usuario.FindFirst(filtro) ?? throw new KeyNotFoundException();
                return new SingleResponse<UsuarioInfoViewModel>(MapperUsuario.MapToUsuarioInfoViewModel(usuario));
            }
            catch (RuleValidationException exRule)
            {
                return new SingleResponse<UsuarioInfoViewModel>(false, exRule.Message);
            }
            catch (Exception ex)
            {
                return new SingleResponse<UsuarioInfoViewModel>(ex);
            }
        }

        public ListResponse<UsuarioViewModel> ListarUsuarios()
        {
            try
            {
                var filtro = new EFSelectParam<CALVONO.Consumer.Data.Entities.USUARIOS>();
                filtro.Filter = (r => r.ATIVO == OpcoesSN.Sim);
                // Active users sorted by LOGIN ascending; each row is mapped into a new list, so
                // the response holds view models, not entities.
                filtro.Order = r => r.OrderBy(p => p.LOGIN);

                var usuarios = Options.Unit.Usuario.Select(filtro);
                var usuariosViewModel = new List<UsuarioViewModel>();
                UsuarioViewModel usu;
                foreach (var item in usuarios)
                {
                    usu = MapperUsuario.Map(item);
                    usuariosViewModel.Add(usu);
                }
                return new ListResponse<UsuarioViewModel>(usuariosViewModel);
            }
            catch (RuleValidationException exRule)
            {
                return new ListResponse<UsuarioViewModel>(false, exRule.Message);
            }
            catch (Exception ex)
            {
                return new ListResponse<UsuarioViewModel>(ex);
            }
        }

        public SingleResponse<ContatoDto> SelecionarPrimeiroPorTipo(string tipo)
        {
            try
            {
                var filtro = new EFSelectParam<CALVONO.Consumer.Data.Entities.CONTATOS>();
                // The filter matches contacts whose type equals the tipo argument.
                filtro.Filter = (x => x.TIPO == tipo);
                // FindFirst gives one matching row or null; on null the not-found message is
                // formatted with the type string instead of a code.
                var contato = Options.Unit.Contato.FindFirst(filtro);
                if (contato == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, tipo));
                else
                    return new SingleResponse<ContatoDto>(MapperContato.Map(contato));
            }
            catch (ResponseException exRes)
            {
                Logger?.WriteResponse(exRes.Response);
                return exRes.Response.ToSingleResponse<ContatoDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ContatoDto>(ex);
            }
        }

        public SingleResponse<bool> VerificarEntregadorAtivo(int codContato)
        {
            // Same collaborator query as SelecionarEntregador, but a missing delivery person
            // yields a successful false rather than an error; retorno flips to true only when a
            // row is found.
            bool retorno = false;
            try
            {
                var contato = Options.Unit.Contato.SelecionarColaborador(codContato, true, (int)FuncoesColaborador.Delivery);
                if (contato != null)
                    retorno = true;
                return new SingleResponse<bool>(retorno);
            }
            catch (ResponseException exRes)
            {
                Logger?.WriteResponse(exRes.Response);
                return exRes.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }

        public ListResponse<ClienteSearchView> ListarClientesDelivery(DateTime? dataRef = null)
        {
            try
            {
                // dataRef is passed through unchanged, null included, and the repository's rows go
                // into the response without mapping.
                var result = Options.Unit.Contato.ListarClientesDelivery(dataRef);
                return new ListResponse<ClienteSearchView>(result);
            }
            catch (ResponseException exRes)
            {
                Logger?.WriteResponse(exRes.Response);
                return exRes.Response.ToListResponse<ClienteSearchView>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ClienteSearchView>(ex);
            }
        }
    }
}
