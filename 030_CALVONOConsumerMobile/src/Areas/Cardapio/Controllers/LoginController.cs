/*
 * Signs a guest into the digital menu reached from a table QR code and links them to that table's
 * open order. Mesa stores the table number in session and either keeps or ends an existing
 * sign-in; the GET Index then shows the full form or the "Opcional" one. The POST actions find or
 * create a "CF" contact, optionally record its address from a CEP lookup, attach it to the table's
 * open order or create one, keep the order in Session["PedidoCardapio"] and issue a cookie
 * identity. Both POSTs rely on Mesa having set the table first whenever ordering is enabled, and
 * saving an address may start a background geolocation lookup that uses its own database context.
 */
using Microsoft.Owin.Security;
using CALVONO.Common;
using CALVONO.Common.CepEndereco;
using CALVONO.Common.Mapas;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.Cardapio.Models;
using CALVONO.Consumer.Mobile.Controllers;
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Consumer.Services.Config;
using Consumer.Resources.Mobile.Cardapio.Controllers;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Pedido;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers
{
    /// <summary>
    /// Every action here is reachable without a sign-in, because these actions are the ones that
    /// create or end it.
    /// </summary>
    [AllowAnonymous]
    public class LoginController : BaseController
    {

        /// <summary>
        /// The id is compared with NUMERO both on the blocked list and on open orders, so it is the
        /// table or comanda number from the QR code rather than an order code.
        /// </summary>
        public ActionResult Mesa(int id)
        {
            if (db.MESACOMANDABLOQUEADA.Any(b => b.NUMERO == id))
            {
                Danger(LoginControllerRes.MesaBloqueada, false, 5000);
                return RedirectToAction("Index", "Home", new { area = "Cardapio" });
            }

            // Stored before the ordering check, so the table is kept even when ordering is off;
            // both POST actions later read mesaSession.Value.
            mesaSession = id;

            var configuracaoCardapioService = new ConfiguracaoService(null, db);
            var habilitarPedido = configuracaoCardapioService.RetornarConfiguracao<bool>(ParametrosEnum.HabilitarPedidos).Model;
            // With ordering disabled, any current sign-in is ended and the guest goes straight to
            // browsing categories without registering.
            if (!habilitarPedido)
            {
                Auth.SignOut();

                return RedirectToAction("Categoria", "Produto", new { area = "Cardapio" });
            }

            if (Request.IsAuthenticated)
            {
                // The role check comes first, so only "Cliente" identities reach the
                // Convert.ToInt32 below; their Name claim holds an order code set by the POST
                // actions, while "ReadOnly" sign-ins are ended here.
                if (Auth.User.IsInRole("Cliente") == false)
                {
                    Auth.SignOut();
                }
                else
                {
                    var codigoPedidoAutenticado = Convert.ToInt32(Auth.User.Identity.Name);
                    // Only open table or comanda orders are searched, so a closed order ends the
                    // sign-in and the guest must register again.
                    var pedidoRetorno = db.PEDIDOS.ListarMesasOuComandasAbertos().FirstOrDefault(p => p.CODIGO == codigoPedidoAutenticado);

                    if (pedidoRetorno == null)
                    {
                        Auth.SignOut();
                    }
                    else
                    {
                        // The order kept in session must belong to the table just scanned;
                        // scanning another table, or having no order in session, ends the sign-in.
                        if (pedidoSession != null && pedidoSession.NUMERO == id)
                        {
                            // The items collection is emptied on this instance before it goes into
                            // Session, so the session copy carries the order header without items.
                            pedidoRetorno.ITENSPEDIDO.Clear();

                            Session["PedidoCardapio"] = pedidoRetorno;
                        }
                        else
                        {
                            Auth.SignOut();
                        }
                    }
                }
            }

            return RedirectToAction("Index", "Home", new { area = "Cardapio" });
        }

        /// <summary>
        /// Warns when ordering is on but no table is in session, takes the page title from the
        /// first CONFIG row or a resource text, and picks the view by the
        /// CardapioDigitalSolicitarCadastro setting.
        /// </summary>
        public ActionResult Index()
        {
            ConfiguracaoService configuracaoCardapioService = new(null, db);

            if (!mesaSession.HasValue && configuracaoCardapioService.RetornarConfiguracao<bool>(ParametrosEnum.HabilitarPedidos).Model)
            {
                Danger(LoginControllerRes.LeiaQrNovamente, false, 5000);
            }

            var nomeEstabelecimento = db.CONFIG.FirstOrDefault()?.NOMEESTABELECIMENTO;

            if (!string.IsNullOrEmpty(nomeEstabelecimento))
            {
                ViewBag.Title = nomeEstabelecimento;
            } else
            {
                ViewBag.Title = LoginControllerRes.Cardapio;
            }

            if (configuracaoCardapioService.RetornarConfiguracao<bool>(ParametrosEnum.CardapioDigitalSolicitarCadastro).Model)
            {
                var model = new LoginViewModel();

                return View(model);
            }

            // The optional view posts to Opcional, where name and contact details can be left
            // empty.
            return View("Opcional");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Index(LoginViewModel model)
        {
            bool ehNovoPedido = false;
            int? pedidoSessionId = null;

            ConfiguracaoService configuracaoCardapioService = new(null, db);

            bool habilitarPedido = configuracaoCardapioService.RetornarConfiguracao<bool>(ParametrosEnum.HabilitarPedidos).Model;
            // Without a table the order step below could not run, so the form is shown again,
            // without the posted model.
            if (mesaSession == null && habilitarPedido)
            {
                Danger(LoginControllerRes.LeiaQrNovamente, false, 5000);

                return View();
            }

            // Starting with Success = false means an empty CEP skips address registration; an
            // invalid CEP adds a model error and stops before any database write.
            var endress = new SingleResponse<EnderecoWsModel>() { Success = false };
            if (!string.IsNullOrWhiteSpace(model.Cep))
            {
                //verifica se o cep é válido
                var cepService = new CepEnderecoService();
                endress = cepService.RetornaEnderecoPorCep(model.Cep);
                if (!endress.Success)
                {
                    ModelState.AddModelError("Cep", endress.ErrorMessage);
                }
            }

            if (!ModelState.IsValid)
            {

                return View(model);
            }

            // The first "CF" contact matching either email or phone is reused as it is; its name
            // is not replaced by the one typed.
            var cliente = db.CONTATOS.ListarPorTipoAndNome("CF", null)
                .FirstOrDefault(c => c.EMAIL == model.Email || c.FONEPRINCIPAL == model.Telefone);


            if (cliente == null)
            {
                // A new contact is saved at once so its CODIGO exists before it is put on an
                // order; ENDERECO briefly holds the house number until
                // CadastrarOuAtualizarEndereco creates a first principal address and overwrites it
                // with the street.
                cliente = db.CONTATOS.Create();
                cliente.NOME = model.Nome;
                cliente.EMAIL = model.Email;
                cliente.FONEPRINCIPAL = model.Telefone;
                cliente.CEP = model.Cep;
                cliente.ENDERECO = model.Numero;
                cliente.BLOQUEARVENDAAPOSLIMITE = "S";
                cliente.REFERENCIA = "Cardápio QR-Code";
                cliente.COMPLEMENTO = "Cardápio QR-Code";
                cliente.TIPO = "CF";
                cliente.DATAINSERT = DateTime.Now;

                db.CONTATOS.Add(cliente);

                db.SaveChanges();
            }

            // These blanks on a reused contact are saved only by a later SaveChanges, in
            // CadastrarOuAtualizarEndereco or in the order step.
            if (string.IsNullOrWhiteSpace(cliente.REFERENCIA))
            {
                cliente.REFERENCIA = "Cardápio QR-Code";
            }

            if (string.IsNullOrWhiteSpace(cliente.COMPLEMENTO))
            {
                cliente.COMPLEMENTO = "Cardápio QR-Code";
            }

            if (string.IsNullOrWhiteSpace(cliente.EMAIL))
            {
                cliente.EMAIL = model.Email;
            }

            if (endress.Success)
            {
                CadastrarOuAtualizarEndereco(cliente, endress.Model, model.Numero);
            }

            var userId = "0";
            var UserName = String.Empty;

            if (habilitarPedido)
            {
                // mesaSession.Value is present here because the earlier check returns when
                // ordering is on and no table is set.
                var pedidoRetorno = db.PEDIDOS.ListarMesasOuComandasAbertos().FirstOrDefault(p => p.NUMERO == (mesaSession.Value));

                if (pedidoRetorno != null)
                {
                    // The first contact to sign in owns the order; other contacts on the same
                    // table get the order tag added to their REFERENCIA instead.
                    if (pedidoRetorno.CODIGOCONTATOCLIENTE == null)
                    {
                        pedidoRetorno.CODIGOCONTATOCLIENTE = cliente.CODIGO;
                    }

                    if (pedidoRetorno.CODIGOCONTATOCLIENTE != cliente.CODIGO)
                    {
                        if (string.IsNullOrWhiteSpace(cliente.REFERENCIA))
                        {
                            cliente.REFERENCIA = "P-" + pedidoRetorno.CODIGO; ;
                        }
                        else if(!cliente.REFERENCIA.Contains("P-" + pedidoRetorno.CODIGO))
                        {
                            cliente.REFERENCIA += "/P-" + pedidoRetorno.CODIGO;
                        }
                    }

                    // The origin is set to the digital menu even when the order was opened
                    // elsewhere.
                    pedidoRetorno.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.CardapioDigital;
                }
                else
                {

                    var pedidoService = new PedidoService(null, db);
                    pedidoRetorno = pedidoService.CriarNovoPedido(mesaSession.Value, null, cliente.CODIGO, null, CALVONO.Common.PedidoOrigens.CardapioDigital, 1, null, 0, "M-NV", null, GetIPAddress());

                    // Marks the order as new so that, after sign-in, the sales hub is told about
                    // the insertion.
                    ehNovoPedido = true;
                }

                // One SaveChanges writes the contact changes and the order together, before the
                // order code is read for the session and the claims.
                db.SaveChanges();

                pedidoRetorno.ITENSPEDIDO.Clear();

                Session["PedidoCardapio"] = pedidoRetorno;

                pedidoSessionId = pedidoRetorno.CODIGO;
                // The order code becomes the Name claim that Mesa later converts back to find the
                // order.
                userId = pedidoRetorno.CODIGO.ToString();
                UserName = "Cliente";
            }
            else
            {
                // With ordering off, the guest signs in as "ReadOnly" with Name "0" and no order.
                userId = "0";
                UserName = "ReadOnly";
            }

            // These are static properties, so the sort orders read here are shared by every
            // request in the process.
            DbSetProdutoExtensions.OrdenacaoCategorias = configuracaoCardapioService.RetornarConfiguracao<string>(ParametrosEnum.OrdenacaoCategorias).Model;
            DbSetProdutoExtensions.OrdenacaoProdutos = configuracaoCardapioService.RetornarConfiguracao<string>(ParametrosEnum.OrdenacaoProdutos).Model;

            // Name and Role are passed as the name and role claim types, so Identity.Name returns
            // userId and IsInRole("Cliente") in Mesa reads the Role claim.
            var identity = new ClaimsIdentity(new[] {
                new Claim(ClaimTypes.Name, userId),
                new Claim(ClaimTypes.Email, cliente.EMAIL),
                new Claim(ClaimTypes.Sid, userId),
                new Claim(ClaimTypes.GivenName, cliente.NOME),
                new Claim(ClaimTypes.Gender, cliente.SEXO ?? ""),
                new Claim(ClaimTypes.Role, UserName),
                new Claim(ClaimTypes.NameIdentifier, userId),
                new Claim(ClaimTypes.AuthenticationMethod, "Simplest Auth")
            }, "ApplicationCookie",
            ClaimTypes.Name, ClaimTypes.Role);

            // A persistent cookie survives closing the browser, so returning to the table keeps
            // the sign-in until Mesa or LogOff ends it.
            Auth.SignIn(new AuthenticationProperties() { IsPersistent = true }, identity);

            if (ehNovoPedido)
            {
                var vendaHubService = AppFacade.CriarServiceFactory().CriarVendaHubService();

                var msgRotator = new MensagemNotificacaoParam()
                {
                    Alteracao = AlteracoesPedido.Insercao,
                    OrigemOperacao = OrigemOperacao.ClienteDigital,
                    Tipo = PedidosTipo.M
                };

                // pedidoSessionId was set in the order step, which always runs when ehNovoPedido
                // is true.
                vendaHubService.NotificarAlteracao(pedidoSessionId.Value, msgRotator);
            }

            return RedirectToAction("Categoria", "Produto", new { area = "Cardapio" });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Opcional(LoginOpcionalViewModel model)
        {
            ConfiguracaoService configuracaoCardapioService = new(null, db);

            bool habilitarPedido = configuracaoCardapioService.RetornarConfiguracao<bool>(ParametrosEnum.HabilitarPedidos).Model;
            if (mesaSession == null && habilitarPedido)
            {
                Danger(LoginControllerRes.LeiaQrNovamente, false, 5000);

                return View();
            }

            var endress = new SingleResponse<EnderecoWsModel>() { Success = false };
            if (!string.IsNullOrWhiteSpace(model.Cep))
            {
                //verifica se o cep é válido
                var cepService = new CepEnderecoService();
                endress = cepService.RetornaEnderecoPorCep(model.Cep);
                if (!endress.Success)
                {
                    ModelState.AddModelError("Cep", endress.ErrorMessage);
                }
            }

            if (model.Nome == null)
            {
                if (model.Email != null || model.Telefone != null)
                {
                    ModelState.AddModelError("Nome", LoginControllerRes.InformeNome);
                }
            }
            if (model.Nome != null)
            {
                if (model.Email == null && model.Telefone == null)
                {
                    ModelState.AddModelError("Nome", LoginControllerRes.InformeEmail);
                }
            }

            if (!ModelState.IsValid)
            {

                return View(model);
            }

            int? codigoCliente = null;
            CONTATOS cliente = null;

            if (model.Nome != null)
            {
                if (model.Email != null || model.Telefone != null)
                {
                    // The null guards keep missing fields from matching; if the guest gives only a
                    // phone, model.Email is null and any "CF" contact without an email would
                    // otherwise match.
                    cliente = db.CONTATOS.ListarPorTipoAndNome("CF", null)
                    .FirstOrDefault(c => (c.EMAIL != null && c.EMAIL == model.Email) || (c.FONEPRINCIPAL != null && c.FONEPRINCIPAL == model.Telefone));


                    if (cliente == null)
                    {
                        cliente = db.CONTATOS.Create();
                        cliente.NOME = model.Nome;
                        cliente.EMAIL = model.Email;
                        cliente.FONEPRINCIPAL = model.Telefone;
                        cliente.CEP = model.Cep;
                        cliente.ENDERECO = model.Numero;
                        cliente.BLOQUEARVENDAAPOSLIMITE = "S";
                        cliente.REFERENCIA = "Cardápio QR-Code";
                        cliente.COMPLEMENTO = "Cardápio QR-Code";
                        cliente.TIPO = "CF";
                        cliente.DATAINSERT = DateTime.Now;

                        db.CONTATOS.Add(cliente);

                        db.SaveChanges();
                    }

                    // codigoCliente stays null for an anonymous guest, so an existing order is
                    // left without an owner and a new one is created with no contact.
                    codigoCliente = cliente.CODIGO;
                    if (string.IsNullOrWhiteSpace(cliente.REFERENCIA))
                    {
                        cliente.REFERENCIA = "Cardápio QR-Code";
                    }

                    if (string.IsNullOrWhiteSpace(cliente.COMPLEMENTO))
                    {
                        cliente.COMPLEMENTO = "Cardápio QR-Code";
                    }

                    if (string.IsNullOrWhiteSpace(cliente.EMAIL))
                    {
                        cliente.EMAIL = model.Email;
                    }

                    if (endress.Success)
                    {
                        CadastrarOuAtualizarEndereco(cliente, endress.Model, model.Numero);
                    }

                }
            }

            var userId = "0";
            var UserName = String.Empty;

            if (habilitarPedido)
            {
                var pedidoRetorno = db.PEDIDOS.ListarMesasOuComandasAbertos().FirstOrDefault(p => p.NUMERO == (mesaSession.Value));

                if (pedidoRetorno != null)
                {
                    // A contact is set on the order only when it has none; unlike Index, no order
                    // tag is added to other contacts' REFERENCIA.
                    if (codigoCliente != null)
                    {
                        if (pedidoRetorno.CODIGOCONTATOCLIENTE == null)
                        {
                            pedidoRetorno.CODIGOCONTATOCLIENTE = codigoCliente;
                        }
                    }
                    pedidoRetorno.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.CardapioDigital;
                }
                else
                {
                    var pedidoService = new PedidoService(null, db);
                    pedidoRetorno = pedidoService.CriarNovoPedido(mesaSession.Value, null, codigoCliente, null, CALVONO.Common.PedidoOrigens.CardapioDigital, 1, null, 0, "M-NV", null, GetIPAddress());
                }

                db.SaveChanges();

                pedidoRetorno.ITENSPEDIDO.Clear();

                Session["PedidoCardapio"] = pedidoRetorno;

                userId = pedidoRetorno.CODIGO.ToString();
                UserName = "Cliente";
            }
            else
            {
                userId = "0";
                UserName = "ReadOnly";
            }

            DbSetProdutoExtensions.OrdenacaoCategorias = configuracaoCardapioService.RetornarConfiguracao<string>(ParametrosEnum.OrdenacaoCategorias).Model;
            DbSetProdutoExtensions.OrdenacaoProdutos = configuracaoCardapioService.RetornarConfiguracao<string>(ParametrosEnum.OrdenacaoProdutos).Model;

            var identity = new ClaimsIdentity(new[] {
                new Claim(ClaimTypes.Name, userId),
                new Claim(ClaimTypes.Sid, userId),
                new Claim(ClaimTypes.GivenName, cliente?.NOME ?? "Cliente"),
                new Claim(ClaimTypes.Role, UserName),
                new Claim(ClaimTypes.NameIdentifier, userId),
                new Claim(ClaimTypes.AuthenticationMethod, "Simplest Auth")
            }, "ApplicationCookie",
            ClaimTypes.Name, ClaimTypes.Role);

            Auth.SignIn(new AuthenticationProperties() { IsPersistent = true }, identity);

            return RedirectToAction("Categoria", "Produto", new { area = "Cardapio" });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ExternalLogin(string provider, string returnUrl)
        {
            // ChallengeResult sends the browser to the chosen provider, whose callback returns to
            // ExternalLoginCallback carrying returnUrl.
            return new ChallengeResult(provider, Url.Action("ExternalLoginCallback", "Login", new { ReturnUrl = returnUrl }));
        }

        public async Task<ActionResult> ExternalLoginCallback(string returnUrl)
        {
            // When the external sign-in gave no information, the guest goes back to the login
            // form.
            var loginInfo = await HttpContext.GetOwinContext().Authentication.GetExternalLoginInfoAsync();
            if (loginInfo == null)
            {
                return RedirectToAction("Index");
            }

            // The provider's email and name prefill the registration form; the guest still has to
            // submit it to sign in.
            var model = new LoginViewModel
            {
                Email = loginInfo.Email,
                Nome = loginInfo.ExternalIdentity.Name
            };
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult LogOff()
        {
            Auth.SignOut();

            return RedirectToAction("Index", "Home");
        }

        /// <summary>
        /// Reuses a non-deleted address equal on street, number, district, city, state and CEP, or
        /// adds one, saves, and when a Maps key is set starts a background geolocation.
        /// </summary>
        private void CadastrarOuAtualizarEndereco(CONTATOS cliente, EnderecoWsModel infoEndereco, string numero)
        {
            // Addresses with DATADELETE set are ignored both for matching and for deciding the
            // principal address.
            var enderecosValidos = cliente.ENDERECOS.Where(w => !w.DATADELETE.HasValue);

            // Verifica se o endereco existe se sim altera se não cria um novo
            var enderecoSelecionado = enderecosValidos
            .FirstOrDefault(item =>
                item.LOGRADOURO?.ToLower() == infoEndereco.Logradouro?.ToLower()
                && item.NUMERO?.ToLower() == numero?.ToLower()
                && item.BAIRRO?.ToLower() == infoEndereco.Bairro?.ToLower()
                && item.CIDADE?.ToLower() == infoEndereco.Cidade?.ToLower()
                && item.UF?.ToLower() == infoEndereco.UF?.ToLower()
                && item.CEP?.ToLower() == infoEndereco.Cep?.ToLower());

            if (enderecoSelecionado != null)
            {
                // A match is rewritten with the looked-up values, so only letter case can change,
                // and DATAUPDATE is stamped.
                enderecoSelecionado.LOGRADOURO = infoEndereco.Logradouro;
                enderecoSelecionado.NUMERO = numero;
                enderecoSelecionado.BAIRRO = infoEndereco.Bairro;
                enderecoSelecionado.CEP = infoEndereco.Cep;
                enderecoSelecionado.CIDADE = infoEndereco.Cidade;
                enderecoSelecionado.UF = infoEndereco.UF;
                enderecoSelecionado.DATAUPDATE = DateTime.Now;
            }
            else
            {
                // verifica se ja existe algum endereço para saber se ele sera principal ou não
                var principal = enderecosValidos.Any(a => a.PRINCIPAL);

                enderecoSelecionado = new ENDERECO()
                {
                    CODIGOCONTATO = cliente.CODIGO,
                    LOGRADOURO = infoEndereco.Logradouro,
                    NUMERO = numero,
                    BAIRRO = infoEndereco.Bairro,
                    CEP = infoEndereco.Cep,
                    CIDADE = infoEndereco.Cidade,
                    UF = infoEndereco.UF,
                    DATAINSERT = DateTime.Now,
                };

                if (principal)
                {
                    enderecoSelecionado.PRINCIPAL = false;
                    enderecoSelecionado.DESCRICAO = LoginControllerRes.OutrosQrCode;
                }
                else
                {
                    // Caso não venha nenhum ele sera o princial
                    enderecoSelecionado.PRINCIPAL = true;
                    enderecoSelecionado.DESCRICAO = LoginControllerRes.Principal;
                    // The contact's own address fields mirror its principal address, and here they
                    // replace the house number stored at creation.
                    cliente.ENDERECO = enderecoSelecionado.LOGRADOURO;
                    cliente.NUMERO = enderecoSelecionado.NUMERO;
                    cliente.BAIRRO = enderecoSelecionado.BAIRRO;
                    cliente.CEP = enderecoSelecionado.CEP;
                    cliente.CIDADE = enderecoSelecionado.CIDADE;
                    cliente.UF = enderecoSelecionado.UF;
                }
                cliente.ENDERECOS.Add(enderecoSelecionado);
            }
            // Saving first gives the address its CODIGO and makes the row readable from the
            // separate context used by the background lookup.
            db.SaveChanges();

            var geoService = new ConfiguracaoService(null, db);

            if (geoService.RetornarConfiguracao<string>(ParametrosEnum.ChaveLocalGoogleMapsApi).Model != null)
            {
                // The task is not awaited, so the response does not wait for the Maps call; the
                // task receives only the address code and works through its own context.
                Task.Run(() =>
                {
                    return ObterGeolocalizacaoPorEnderecoAsync(enderecoSelecionado.CODIGO);
                });
            }
        }

        /// <summary>
        /// Any exception is discarded by the empty catch, so a failed lookup leaves LAT and LON as
        /// they were.
        /// </summary>
        private async Task ObterGeolocalizacaoPorEnderecoAsync(int codigoEndereco)
        {
            try
            {
                using (var bdAsync = new ConsumerContext())
                {
                    var enderecoObj = bdAsync.ENDERECO.Find(codigoEndereco);

                    var geoService = new ConfiguracaoService(null, bdAsync);

                    var mapsApi = new MapasApi(geoService.RetornarConfiguracao<string>(ParametrosEnum.ChaveLocalGoogleMapsApi).Model);
                    var retorno = await mapsApi.ObterLatitudeLongitudeAsync(enderecoObj.LOGRADOURO, enderecoObj.NUMERO, enderecoObj.BAIRRO, enderecoObj.CIDADE, enderecoObj.UF, enderecoObj.CEP);

                    var location = retorno?.Model?.geometry?.location;
                    if (location != null)
                    {
                        enderecoObj.LAT = location.lat;
                        enderecoObj.LON = location.lng;

                        // Coordinates are copied to the contact only for the principal address, in
                        // step with the address fields copied to it on creation.
                        if (enderecoObj.PRINCIPAL == true)
                        {
                            enderecoObj.CONTATOS.LAT = enderecoObj.LAT;
                            enderecoObj.CONTATOS.LON = enderecoObj.LON;
                        }

                        await bdAsync.SaveChangesAsync();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
