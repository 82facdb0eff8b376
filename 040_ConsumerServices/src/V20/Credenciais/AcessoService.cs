/*
 * Authenticates users by login and password, stores a user's password-memorization choice, and
 * checks whether a user is an administrator or holds a given permission. Each method reads or
 * changes data through the repositories on Options.Unit, inherited from ServiceUnit. Every method
 * catches exceptions and turns them into response objects instead of letting them escape. The two
 * VerificarPermissaoOuAdmin overloads share the same admin-then-permission logic and differ in how
 * they find the user and treat inactive accounts.
 */
using Consumer.ServiceAbstractions.Services.Credenciais;
using System;
using System.Linq;
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Enumeradores;
using Consumer.CommonObjects;
using Consumer.Utils.Extensions.Logging;
using System.Collections.Generic;
using Consumer.ServiceAbstractions.Services.Credenciais.AcessoModels;
using Consumer.Common.Db;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;

namespace Consumer.Services.V20.Credenciais
{
    public class AcessoService : ServiceUnit, IAcessoService
    {
        #region IAcessoService implementation

        public SingleResponse<AutenticacaoInfo> Autenticar(string login, string senha)
        {
            SingleResponse<AutenticacaoInfo> response;
            AutenticacaoInfo autenticacaoInfo = null;

            try
            {
                // Matches the login and the password exactly as stored, and only active users;
                // ordering by CODIGO makes FindFirst take the lowest code when several rows match.
                EFSelectParam<USUARIOS> crit = new EFSelectParam<USUARIOS>()
                {
                    Filter = (r) => r.LOGIN == login && r.SENHA == senha && r.ATIVO == OpcoesSN.Sim,
                    Order = (r) => r.OrderBy(p => p.CODIGO)
                };

                USUARIOS usuario = Options.Unit.Usuario.FindFirst(crit);

                // A null user means no active match; this is reported through Autenticado false
                // and a message, not through an exception.
                if (usuario != null)
                {
                    // NomeContatoLogado reads NOME from the user's related CONTATOS record.
                    autenticacaoInfo = new AutenticacaoInfo
                    {
                        Autenticado = true,
                        Acesso = new AcessoInfo
                        {
                            CodigoUsuario = usuario.CODIGO,
                            CodigoContatoLogado = usuario.CODIGOCONTATO,
                            NomeContatoLogado = usuario.CONTATOS.NOME,
                            Tipo = usuario.TIPO
                        }
                    };
                }
                else
                    autenticacaoInfo = new AutenticacaoInfo
                    {
                        Autenticado = false,
                        Mensagem = "Usuário ou senha inválidos"
                    };

                response = new SingleResponse<AutenticacaoInfo>(autenticacaoInfo);
            }
            catch (RuleValidationException ex)
            {
                // RuleValidationException gives a response built from false and its message; any
                // other exception is wrapped whole; neither is logged in this method.
                response = new SingleResponse<AutenticacaoInfo>(false, ex.Message);
            }
            catch (Exception ex)
            {
                response = new SingleResponse<AutenticacaoInfo>(ex);
            }

            return response;
        }

        public IExecutionResponse MemorizarSenha(int codUsuario, bool opcao)
        {
            IExecutionResponse response;

            try
            {
                EFFilterParam<USUARIOS> filter = new EFFilterParam<USUARIOS>
                {
                    Filter = (r) => r.CODIGO == codUsuario,
                };

                USUARIOS usuario = Options.Unit.Usuario.FindFirst(filter);

                // A missing user throws KeyNotFoundException, which lands in the general catch
                // below and is logged there.
                if (usuario == null)
                    throw new KeyNotFoundException();

                // The flag is kept as the text "S" or "N"; for example, opcao true stores "S".
                usuario.MEMORIZARSENHA = opcao ? "S" : "N";

                // The changed entity is handed to the repository's Modify; no save call appears in
                // this method.
                Options.Unit.Usuario.Modify(usuario);

                response = new ExecutionResponse();
            }
            catch (RuleValidationException ex)
            {
                Logger?.WriteException(ex);
                // Error responses are built as SingleResponse of UsuarioViewModel and returned
                // through the IExecutionResponse return type.
                response = new SingleResponse<Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels.UsuarioViewModel>(false, ex.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels.UsuarioViewModel>(ex);
            }

            return response;
        }

        public SingleResponse<bool> VerificarPermissaoOuAdmin(int codUsuario, CALVONO.Consumer.Data.Enumeradores.Permissoes permissao)
        {
            SingleResponse<bool> response;
            try
            {
                // Looks the user up by code; a null result becomes DBKeyNotFoundException carrying
                // the code as text.
                var user = Options.Unit.Acesso.VerificarAdministrador(codUsuario);
                if (user == null)
                {
                    throw new DBKeyNotFoundException(codUsuario.ToString());
                }

                // Only the exact value "N" counts as inactive; any other value passes this check.
                if (user.Ativo == "N")
                {
                    throw new RuleValidationException(string.Format("Usuário {0} não está ativo.", codUsuario));
                }

                // Administrators get true at once, without the permission lookup.
                if (user.Tipo == "Administrador")
                {
                    response = new SingleResponse<bool>(true);
                    return response;
                }
                // The permission enum is passed to the lookup as its int value.
                if (Options.Unit.Acesso.VerificarPermissao(codUsuario, (int)permissao))
                {
                    response = new SingleResponse<bool>(true);
                }
                else
                {
                    // A denial is returned with true, the message and a value of false, not as an
                    // exception, so callers must read the value.
                    response = new SingleResponse<bool>(true, "Usuário não possui permissão.", false);
                }
            }
            catch (DBKeyNotFoundException ex)
            {
                // Key-not-found and rule errors are logged before being wrapped; other exceptions
                // are only wrapped.
                Logger.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            catch (RuleValidationException ex)
            {
                Logger.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            catch (Exception ex)
            {
                response = new SingleResponse<bool>(ex);
            }

            return response;
        }

        public SingleResponse<bool> VerificarPermissaoOuAdmin(string login, CALVONO.Consumer.Data.Enumeradores.Permissoes permissao)
        {
            SingleResponse<bool> response;
            try
            {
                // Inactive users are filtered out in the query itself, so an inactive login ends
                // as DBKeyNotFoundException rather than the "not active" rule message of the
                // code-based overload.
                EFFilterParam<USUARIOS> filter = new EFFilterParam<USUARIOS>
                {
                    Filter = (r) => r.LOGIN == login && r.ATIVO == OpcoesSN.Sim,
                };
                var user = Options.Unit.Usuario.FindFirst(filter);

                if (user == null)
                {
                    throw new DBKeyNotFoundException(login);
                }

                // Compares TIPO on the entity with the same "Administrador" text as the code-based
                // overload.
                if (user.TIPO == "Administrador")
                {
                    response = new SingleResponse<bool>(true);
                    return response;
                }
                // The permission lookup takes the found user's CODIGO, so it works the same as the
                // code-based overload once the user is found.
                if (Options.Unit.Acesso.VerificarPermissao(user.CODIGO, (int)permissao))
                {
                    response = new SingleResponse<bool>(true);
                }
                else
                {
                    response = new SingleResponse<bool>(true, "Usuário não possui permissão.", false);
                }
            }
            catch (DBKeyNotFoundException ex)
            {
                Logger.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            catch (RuleValidationException ex)
            {
                Logger.WriteException(ex);
                response = new SingleResponse<bool>(ex);
            }
            catch (Exception ex)
            {
                response = new SingleResponse<bool>(ex);
            }

            return response;
        }


        #endregion
    }
}
