/*
 * Reads and saves customer contacts (CONTATOS rows of type ClienteFornecedor) and returns them as
 * ClienteModel objects wrapped in list or single responses. Each query builds a filter, includes
 * ENDERECOS and TAXAENTREGA where the mapper needs them, runs it through the Contato repository on
 * Options.Unit, and maps each entity with MapperCliente. Every public method catches its own
 * exceptions: a ResponseException yields its own Response, and any other exception is wrapped in a
 * new response, so callers always receive a response object rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Extensions;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.Services.V20.Pedidos.Mappers;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.CommonObjects;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Commom;
using Consumer.Common.Db;

namespace Consumer.Services.V20.Pedidos
{
    /// <summary>
    /// Data access goes through Options.Unit (repositories) and Options.CmdUnit (commands). Logger
    /// is called with the null-conditional operator, so the service still works when no logger is
    /// set.
    /// </summary>
    public class ClienteService : ServiceUnit, IClienteService
    {
        /// <summary>
        /// Returns a new parameter object on each call, so a caller can replace Filter or Order
        /// without touching other queries. The default order is by NOME, and the two included
        /// navigations are loaded together with each contact.
        /// </summary>
        private static EFSelectParam<CONTATOS> CriarSelParam()
        {
            var selParam = new EFSelectParam<CONTATOS>
            {
                Order = r => r.OrderBy(s => s.NOME)
            };
            selParam.SelectOptions.IncludeProperties.Add(nameof(CONTATOS.ENDERECOS));
            selParam.SelectOptions.IncludeProperties.Add(nameof(CONTATOS.TAXAENTREGA));
            return selParam;
        }

        /// <summary>
        /// When Conteudo is null, every active customer is returned, ordered by name. Otherwise And
        /// adds a substring match to the base filter: "Sil" matches both "Silva" and "Vasilio".
        /// </summary>
        public ListResponse<ClienteModel> Pesquisar(PesquisaClienteParam param)
        {
            try
            {
                var selParam = CriarSelParam();
                // Like the phone searches, the name search filters out rows with DATADELETE set.
                selParam.Filter = r => r.TIPO == TiposContatos.ClienteFornecedor && r.DATADELETE == null;
                if (param.Conteudo != null)
                    selParam.Filter = selParam.Filter.And(r => r.NOME.Contains(param.Conteudo));

                // If no rows match, the loop runs zero times and an empty list response is
                // returned.
                IEnumerable<CONTATOS> clientes = Options.Unit.Contato.Select(selParam);
                List<ClienteModel> models = new List<ClienteModel>();
                foreach (var item in clientes)
                {
                    var model = MapperCliente.Map(item);
                    models.Add(model);
                }
                return new ListResponse<ClienteModel>(models);
            }
            catch (ResponseException xRe)
            {
                // Whether from a ResponseException or a general exception, the failure comes back
                // as a list response instead of being rethrown.
                Logger?.WriteResponse(xRe.Response);
                return xRe.Response.ToListResponse<ClienteModel>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new ListResponse<ClienteModel>(xEx);
            }
        }

        /// <summary>
        /// The number must equal FONEPRINCIPAL or FONECELULAR exactly. Results are ordered by
        /// CODIGO instead of the default NOME, and more than one customer may share a number.
        /// </summary>
        public ListResponse<ClienteModel> ListarPorTelefone(string fone)
        {
            try
            {
                var selParam = CriarSelParam();
                selParam.Order = r => r.OrderBy(s => s.CODIGO);
                selParam.Filter = r => r.TIPO == TiposContatos.ClienteFornecedor && r.DATADELETE == null && (r.FONEPRINCIPAL == fone || r.FONECELULAR == fone);

                IEnumerable<CONTATOS> clientes = Options.Unit.Contato.Select(selParam);
                List<ClienteModel> models = new List<ClienteModel>();
                foreach (var item in clientes)
                {
                    var model = MapperCliente.Map(item);
                    models.Add(model);
                }
                return new ListResponse<ClienteModel>(models);
            }
            catch (ResponseException xRe)
            {
                Logger?.WriteResponse(xRe.Response);
                return xRe.Response.ToListResponse<ClienteModel>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new ListResponse<ClienteModel>(xEx);
            }
        }

        /// <summary>
        /// With completo true, the number must match exactly. With completo false, a substring
        /// match is enough: "9876" matches "11998765432". In both cases only the first match by
        /// CODIGO is returned.
        /// </summary>
        public SingleResponse<ClienteModel> SelecionarPorTelefone(string fone, bool completo)
        {
            try
            {
                var selParam = CriarSelParam();
                selParam.Order = r => r.OrderBy(s => s.CODIGO);
                selParam.Filter = r => r.TIPO == TiposContatos.ClienteFornecedor && r.DATADELETE == null;
                if (completo)
                    selParam.Filter = selParam.Filter.And(r => r.FONEPRINCIPAL == fone || r.FONECELULAR == fone);
                else
                    selParam.Filter = selParam.Filter.And(r => r.FONEPRINCIPAL.Contains(fone) || r.FONECELULAR.Contains(fone));
                // The CODIGO ordering makes FirstOrDefault pick the lowest code among the matches.
                // When nothing matches, cliente stays null.
                var cliente = Options.Unit.Contato.Select(selParam).FirstOrDefault();

                ClienteModel model = null;

                if (cliente != null)
                    model = MapperCliente.Map(cliente);

                // A null model is returned as a normal response, not as an error, so callers must
                // check the contained value.
                return new SingleResponse<ClienteModel>(model);
            }
            catch (ResponseException xRe)
            {
                Logger?.WriteResponse(xRe.Response);
                return xRe.Response.ToSingleResponse<ClienteModel>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new SingleResponse<ClienteModel>(xEx);
            }
        }

        /// <summary>
        /// Takes the first active customer found by FindFirst with the two navigations included. No
        /// ordering is set here, unlike the selParam-based queries.
        /// </summary>
        public SingleResponse<ClienteModel> SelecionarPrimeiro()
        {
            try
            {
                var filter = new EFFilterParam<CONTATOS>();
                filter.Filter = r => r.TIPO == TiposContatos.ClienteFornecedor && r.DATADELETE == null;
                filter.SelectOptions.IncludeProperties.Add(nameof(CONTATOS.ENDERECOS));
                filter.SelectOptions.IncludeProperties.Add(nameof(CONTATOS.TAXAENTREGA));
                // The result of FindFirst goes straight to the mapper without a null check.
                var result = new SingleResponse<ClienteModel>(MapperCliente.Map(Options.Unit.Contato.FindFirst(filter)));
                return result;
            }
            catch (ResponseException xRe)
            {
                Logger?.WriteResponse(xRe.Response);
                return xRe.Response.ToSingleResponse<ClienteModel>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new SingleResponse<ClienteModel>(xEx);
            }
        }

        /// <summary>
        /// Matches only on code and type and does not test DATADELETE, so a contact marked as
        /// deleted can still be selected by its code.
        /// </summary>
        public SingleResponse<ClienteModel> Selecionar(int codCliente)
        {
            try
            {
                var filter = new EFFilterParam<CONTATOS>();
                filter.Filter = r => r.CODIGO == codCliente && r.TIPO == TiposContatos.ClienteFornecedor;
                filter.SelectOptions.IncludeProperties.Add(nameof(CONTATOS.ENDERECOS));
                filter.SelectOptions.IncludeProperties.Add(nameof(CONTATOS.TAXAENTREGA));
                var cliente = Options.Unit.Contato.FindFirst(filter);
                // A missing customer is raised as a RuleValidationException whose text is
                // PadraoRes.NaoLocalizado formatted with the requested code. One of the catch
                // blocks below turns it into the response.
                if (cliente == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codCliente));

                return new SingleResponse<ClienteModel>(MapperCliente.Map(cliente));
            }
            catch (ResponseException xRe)
            {
                // This method logs the ResponseException itself, while the search methods log only
                // its Response.
                Logger?.WriteException(xRe);
                return xRe.Response.ToSingleResponse<ClienteModel>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new SingleResponse<ClienteModel>(xEx);
            }
        }

        /// <summary>
        /// The next code is computed by the ContatoCmd command, restricted to the ClienteFornecedor
        /// type. The nullable result is passed through unchanged.
        /// </summary>
        public SingleResponse<int?> SelecionarProximoCodigo(int codCliente)
        {
            try
            {
                return new SingleResponse<int?>(Options.CmdUnit.ContatoCmd.SelecionarProximoCodigo(codCliente, TiposContatos.ClienteFornecedor));
            }
            catch (ResponseException xRe)
            {
                Logger?.WriteResponse(xRe.Response);
                return xRe.Response.ToSingleResponse<int?>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new SingleResponse<int?>(xEx);
            }
        }

        public SingleResponse<ClienteModel> SelecionarPorPedido(int codPedido)
        {
            try
            {
                // An unknown order code raises DBKeyNotFoundException. An order with no contact
                // linked in CONTATOS instead returns a response holding a null model.
                var pedido = Options.Unit.Pedido.Find(codPedido);
                if (pedido == null)
                    throw new DBKeyNotFoundException(codPedido.ToString());

                ClienteModel model = null;

                if (pedido.CONTATOS != null)
                    model = MapperCliente.Map(pedido.CONTATOS);

                return new SingleResponse<ClienteModel>(model);
            }
            catch (ResponseException xRe)
            {
                Logger?.WriteException(xRe);
                return xRe.Response.ToSingleResponse<ClienteModel>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new SingleResponse<ClienteModel>(xEx);
            }
        }

        /// <summary>
        /// Same lookup as Selecionar, but without includes, since the phone mapping only reads
        /// fields on the contact itself.
        /// </summary>
        public SingleResponse<ClienteTelefoneModel> SelecionarCelular(int codCliente)
        {
            try
            {
                var filter = new EFFilterParam<CONTATOS>();
                filter.Filter = r => r.CODIGO == codCliente && r.TIPO == TiposContatos.ClienteFornecedor;
                var cliente = Options.Unit.Contato.FindFirst(filter);
                if (cliente == null)
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codCliente));

                var model = MapperCliente.MapTelefone(cliente);
                // Priority order: FONEPRINCIPAL, then FONECELULAR, then FONERECADOS. The first one
                // that passes ValidarCelular wins. If a contact has a landline as main phone and a
                // mobile in FONERECADOS, Telefone gets the FONERECADOS value; if none pass,
                // Telefone is null.
                if (cliente.FONEPRINCIPAL.ValidarCelular())
                    model.Telefone = cliente.FONEPRINCIPAL;
                else if (cliente.FONECELULAR.ValidarCelular())
                    model.Telefone = cliente.FONECELULAR;
                else if (cliente.FONERECADOS.ValidarCelular())
                    model.Telefone = cliente.FONERECADOS;
                else
                    model.Telefone = null;

                return new SingleResponse<ClienteTelefoneModel>(model);
            }
            catch (ResponseException xRe)
            {
                Logger?.WriteException(xRe);
                return xRe.Response.ToSingleResponse<ClienteTelefoneModel>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                return new SingleResponse<ClienteTelefoneModel>(xEx);
            }
        }

        public SingleResponse<int?> Salvar(ClienteDto dto)
        {
            try
            {
                #region Validações
                // The incoming dto is validated before any database access. ThrowWhenFalse
                // receives the validation response.
                ExecutionResponseExtensions.ThrowWhenFalse(GeneralExtensions.GetValidationResponse(dto));
                #endregion

                #region Manutenção
                CONTATOS entity;
                // A nonzero Codigo means an update of the stored contact. Zero builds a new
                // ClienteFornecedor whose DATAINSERT comes from the database server's clock rather
                // than the local machine.
                if (dto.Codigo != 0) //Alteração
                    entity = Options.Unit.Contato.Find(dto.Codigo, true);
                else
                    entity = new CONTATOS() { TIPO = TiposContatos.ClienteFornecedor, DATAINSERT = Options.Unit.Db.ObterDataHoraServidor() };

                // The mapper copies dto values onto the loaded or new entity. The entity is then
                // validated again, so rules on the entity itself are checked after mapping.
                MapperCliente.Map(dto, entity);
                ExecutionResponseExtensions.ThrowWhenFalse(GeneralExtensions.GetValidationResponse(entity));

                int? cod;
                // Insert or update is chosen from entity.CODIGO after mapping, not from
                // dto.Codigo. For an insert, the code returned by Add becomes the response value.
                if (entity.CODIGO == 0)
                    cod = Options.Unit.Contato.Add(entity);
                else
                {
                    Options.Unit.Contato.Modify(entity);
                    // For an update the existing code is returned, so the caller gets the
                    // contact's code in either case.
                    cod = entity.CODIGO;
                }

                return new SingleResponse<int?>(cod);
                #endregion
            }
            catch (ResponseException xRe)
            {
                Logger?.WriteResponse(xRe.Response);
                return xRe.Response.ToSingleResponse<int?>();
            }
            catch (Exception xEx)
            {
                Logger?.WriteException(xEx);
                // Unexpected errors during save carry the PadraoRes.ErroAoSalvar message along
                // with the exception.
                return new SingleResponse<int?>(xEx, PadraoRes.ErroAoSalvar);
            }
        }
    }
}
