/*
 * Keeps a table order being built on a mobile comanda in session state, then sends it to the sales
 * service. Create loads the open order for a table or comanda number, or creates one through the
 * service when the table is free, and stores it under "PedidoModel" with an empty "ListaItens"
 * list. The item actions add, edit, resize and remove entries in that list, and each writes the
 * list back to Session. The Review POST creates the order through PedidoBridge, sends each listed
 * item and clears both session entries when every item succeeds. Customers can be registered and
 * attached to the order; their address is looked up by CEP and geocoded in the background when a
 * Google Maps key is configured.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using CALVONO.Common.Mapas;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.Controllers;
using CALVONO.Consumer.Mobile.Models;
using Consumer.Common.Misc.Sequences;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using Consumer.Services.V20;
using Consumer.Services.V20.Pedidos;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using CmnSrv = Consumer.ServiceAbstractions.Services;
using CALVONO.Common.CepEndereco;
using CEWM = CALVONO.Common.CepEndereco;
using Consumer.Resources.Mobile.Comanda.Controllers;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Controllers {
    /// <summary>
    /// Responses are not cached or stored, because each page shows per-user session state. Only
    /// users in the ComandaMobile role can reach these actions.
    /// </summary>
    [OutputCache(NoStore = true, Duration = 0, VaryByParam = "*")]
    [Authorize(Roles = "ComandaMobile")]
    public class PedidoController : BaseController {

        /// <summary>
        /// Builds the environment data that PedidoBridge needs for writes: the logged comanda
        /// user's contact and user codes, plus the client IP as the machine id. The Review POST and
        /// AddOneMore use it.
        /// </summary>
        InfoAmbienteParam CriarInfoAmbienteParam() {
            var info = new InfoAmbienteParam();
            info.CodigoColaborador = this.CurrentUserComanda.CodigoContato;
            info.CodigoUsuario = this.CurrentUserComanda.CodigoUsuario;
            info.MaquinaId = GetIPAddress();
            return info;
        }

        // GET: Comanda/Pedido/Create
        public ActionResult Create(int numero) {
            // Any failed service response is raised by ThrowWhenFalse, caught at the end of this
            // method, logged and reported, and the user is sent home.
            try {
                var serviceFactory = AppFacade.CriarServiceFactory();
                var pedidoService = serviceFactory.CriarVendaHubService();
                var produtoService = serviceFactory.CriarProdutoInfoService();

                var pedido = Session["PedidoModel"] as PedidoMobileModel;
                var listaItens = (ListaEstrutura)Session["ListaItens"];

                // An order already in session is reused only when its item list has entries. An
                // order with an empty or null list falls through to the database lookup. For
                // example, if session holds order 12 with two items and numero 7 is requested, the
                // user goes to Review so the unsent items are not replaced.
                if (pedido != null && listaItens?.Count > 0) {
                    if (pedido.Numero != numero) {
                        return RedirectToAction("Review");
                    }
                }
                else {
                    // se não é pra criar na sessao ou se a session está vazia, entao tenta buscar no banco 
                    var response = pedidoService.SelecionarNumeroAberto(numero);
                    // If the lookup fails, the exception skips everything below and the session is
                    // left untouched.
                    response.ThrowWhenFalse();
                    pedido = response.Model;

                    if (pedido == null) {
                        // nao achou no banco. entao verifica se a mesa/comanda está disponivel para inserir o pedido
                        var verificarMesaComandaResponse = pedidoService.VerificarMesaComandaDisponivel(numero);
                        verificarMesaComandaResponse.ThrowWhenFalse();

                        // A false result means the table or comanda cannot take a new order, so
                        // nothing is created.
                        if (verificarMesaComandaResponse.Model == false) {
                            return RedirectToAction("Index", "Home");
                        }

                        // cria o modelo de pedido e guarda na sessao
                        var param = new NovoPedidoParam {
                            NumeroMesaComanda = numero,
                            Tipo = Common.PedidosTipo.Mesa,
                            Origem = Common.PedidoOrigens.ComandaMobile,
                            CodigoColaborador = this.CurrentUserComanda.CodigoContato
                        };
                        // A new order starts with one person and the tag "M-NV"; the quantity can
                        // be changed later through AtualizarDadosPedido.
                        param.CodigoUsuario = this.CurrentUserComanda.CodigoUsuario;
                        param.QtdPessoas = 1;
                        param.Tag = "M-NV";

                        // When the order config turns off assigning the user to new orders, the
                        // order is created with no collaborator.
                        if (!ConfiguracaoFlyweight.GetPedidoConfig().AtribuiUsuarioNovoPedido) {
                            param.CodigoColaborador = null;
                        }

                        // The returned model is only kept in session here. The order is sent
                        // later, when Review is posted, through PedidoBridge.AdicionarPedido.
                        var pedidoCreateResponse = pedidoService.CriarMobileMemoria(param);
                        pedidoCreateResponse.ThrowWhenFalse();

                        pedido = pedidoCreateResponse.Model;
                    }

                    // Both entries are reset, even when the order came from the database. The list
                    // therefore holds only new items to send, never items already saved on an open
                    // order.
                    Session["PedidoModel"] = pedido;
                    Session["ListaItens"] = new ListaEstrutura();
                }

                // Only product categories sold on the ComandaMobile platform are offered. A
                // failure here also goes to the catch below.
                var categoriaResponse = produtoService.ListarCategoria(TiposCategoria.Produtos, PlataformaVendaProdutos.ComandaMobile);
                categoriaResponse.ThrowWhenFalse();

                var model = new PedidoCriacaoViewModel {
                    Pedido = pedido,
                    Categorias = categoriaResponse.Model
                };

                return View(model);
            }
            catch (Exception ex) {
                // The logger may be null, so logging is skipped rather than throwing inside the
                // catch.
                AppFacade.Logger?.WriteException(ex, null, "Create");
                // The localized error text receives the exception message through its format
                // placeholder.
                Danger(string.Format(PedidoControllerRes.ErroEnviarPedido, ex.Message), true);
                return RedirectToAction("Index", "Home");
            }
        }

        /// <summary>
        /// Shows the items waiting to be sent. Without a session order there is nothing to review,
        /// so the user goes home.
        /// </summary>
        public ActionResult Review() {
            var pedido = Session["PedidoModel"] as PedidoMobileModel;
            if (pedido == null) {
                return RedirectToAction("Index", "Home");
            }

            // This may be null if the list was cleared, for example by AddOneMore; the view
            // receives it as is.
            var itens = (ListaEstrutura)Session["ListaItens"];

            var model = new PedidoRevisaoViewModel {
                Pedido = pedido,
                Itens = itens,
                IsCieloLio = Request.Cookies.Get("PaymentMethodsLIO")?.Value != null,
            };

            return View(model);
        }

        [HttpPost]
        public ActionResult Review(PedidoRevisaoViewModel model) {
            // Sends the session order. The order header is created first, then each listed item,
            // and items that fail are kept for another attempt. Any exception thrown by
            // ThrowWhenFalse redirects back to Review with an error message, and the session stays
            // as it was.
            try {
                string actionName = "Review";
                // Records the start of the action; LogExecution near the end records completion
                // only on full success.
                ControllerExtensions.LogLastExecution(this, actionName, CurrentUserComanda);

                var paramAmbiente = CriarInfoAmbienteParam();

                var itens = (ListaEstrutura)Session["ListaItens"];

                // Starting from null lets the check after the loop tell whether any item in this
                // submission failed.
                model.Pedido.ErroEnvio = null;

                var pedidoBridge = new PedidoBridge();
                // The returned value is the code of the order in the system. It is put on the
                // model and used for every item call below.
                var pedidoResponse = pedidoBridge.AdicionarPedido(model, paramAmbiente);
                pedidoResponse.ThrowWhenFalse();
                model.Pedido.Codigo = pedidoResponse.Model;

                // Collects only the items that failed, so a retry sends just those.
                var itensComErro = new ListaEstrutura(); ;

                IExecutionResponse response;
                // The list is copied with ToList before the loop, so the bridge calls below do not
                // iterate the session list while it is in use.
                foreach (var item in itens.Select(w => w.Content).ToList()) {
                    // The tag is assigned again before every item and once more after the loop. A
                    // tag failure aborts the whole submission, unlike an item failure.
                    response = pedidoBridge.AtribuirTag(pedidoResponse.Model);
                    response.ThrowWhenFalse();

                    // A failed item does not stop the loop. It is marked with its error, the
                    // message is appended to the order error, and it is kept for retry.
                    response = pedidoBridge.AdicionarItem(pedidoResponse.Model, item, paramAmbiente);
                    if (response.Success == false) {
                        item.ErroEnvio = "Erro: " + response.Message;
                        model.Pedido.ErroEnvio += string.Format(response.Message);
                        itensComErro.Add(item);
                    }
                }

                // This final tag assignment also runs when the list is empty, right after the
                // header is created.
                response = pedidoBridge.AtribuirTag(pedidoResponse.Model);
                response.ThrowWhenFalse();

                // With failures, the session keeps the posted order, which now carries its Codigo,
                // and only the failed items. For example, if two of five items fail, ListaItens
                // holds those two and Review shows them.
                if (model.Pedido.ErroEnvio != null) {
                    Session["PedidoModel"] = model.Pedido;
                    Session["ListaItens"] = itensComErro;
                    Warning(string.Format(PedidoControllerRes.ItensIndisp), true);
                    return RedirectToAction("Review");
                }

                // Every item went through, so the draft is discarded and the next Create starts
                // fresh.
                Session["PedidoModel"] = null;
                Session["ListaItens"] = null;

                ControllerExtensions.LogExecution(this, actionName);
                Success(string.Format(PedidoControllerRes.PedidoEnviado), true);

                return RedirectToAction("Index", "Home");
            }
            catch (ResponseException ex) {
                AppFacade.Logger?.WriteException(ex, null, "Review");
                var message = string.Format(PedidoControllerRes.ErroEnviarPedido, ex.Message);
                if (ex.Response != null) {
                    message = ex.Response.CreateMessageToView(message);
                }
                Danger(message);
                return RedirectToAction("Review");
            }
            catch (Exception ex) {
                // Other errors show the message in a notice with a 5000 value passed to Danger.
                AppFacade.Logger?.WriteException(ex, null, "Review");
                Danger(string.Format(PedidoControllerRes.ErroEnviarPedido, ex.Message), false, 5000);
                return RedirectToAction("Review");
            }
        }

        /// <summary>
        /// Discards the unsent order and items without contacting any service.
        /// </summary>
        public ActionResult Cancel() {
            Session["PedidoModel"] = null;
            Session["ListaItens"] = null;
            return RedirectToAction("Index", "Home");
        }

        [HttpPost]
        public ActionResult AtualizarDadosPedido(int? codigoCliente, string observacao, int qtdePessoas) {
            // Updates the session order from the review form and answers with JSON. Without a
            // session order it redirects instead.
            var pedido = (PedidoMobileModel)Session["PedidoModel"];
            if (pedido == null) {
                return RedirectToAction("Index", "Home");
            }

            // The posted values overwrite the order's values, so a null codigoCliente removes the
            // link to a customer.
            pedido.CodigoContatoCliente = codigoCliente;
            pedido.Observacao = observacao;
            pedido.QuantidadePessoas = qtdePessoas;

            // When no customer name is shown yet, the customer counts as added on the mobile
            // device.
            if (pedido.NomeTelefoneCliente == null)
                pedido.ClienteIncluidoMobile = true;

            // The display text is NOME, followed by " - " and FONEPRINCIPAL only when a phone
            // exists. If the code is not found in CONTATOS, the earlier text stays.
            if (pedido.CodigoContatoCliente != null) {
                var cliente = db.CONTATOS.FirstOrDefault(c => c.CODIGO == pedido.CodigoContatoCliente);
                if (cliente != null)
                    pedido.NomeTelefoneCliente = cliente.NOME + (!string.IsNullOrWhiteSpace(cliente.FONEPRINCIPAL) ? " - " + cliente.FONEPRINCIPAL : "");

            }

            Session["PedidoModel"] = pedido;

            // The client script only needs success; the message is empty.
            return Json(new { icon = $"fa fa-info-circle", message = "", success = true });
        }

        [HttpPost]
        public ActionResult LimparCliente() {
            // Removes the customer from the session order and resets the mobile-inclusion flag so
            // a new customer can be chosen.
            var pedido = (PedidoMobileModel)Session["PedidoModel"];
            if (pedido != null) {
                pedido.CodigoContatoCliente = null;
                pedido.ClienteIncluidoMobile = false;
                pedido.NomeTelefoneCliente = null;

                Session["PedidoModel"] = pedido;

                return Json(new { icon = $"fa fa-info-circle", message = "", success = true });
            }

            // With no session order the client gets a redirect instead of the JSON it expects.
            return RedirectToAction("Index", "Home");
        }

        /// <summary>
        /// Returns the product list for a category, filtered by the search text, as a partial view.
        /// A failed response throws out of the action.
        /// </summary>
        public ActionResult ObterProdutos(int codigoCategoria, string query) {
            var pedidoBridge = new PedidoBridge();
            var produtos = pedidoBridge.ListarProdutos(codigoCategoria, query);
            produtos.ThrowWhenFalse();
            return PartialView("_ProdutoPartial", produtos.Model);
        }

        // GET: Comanda/Pedido/ItemPedido/5
        public ActionResult ItemPedido(int codigo, int? codigofilho = null, string origem = null) {
            // Opens the editor for one listed item. With codigofilho the child group of that item
            // is edited, and codigo becomes its parent. For example, codigo 3 and codigofilho 1
            // edit child 1 of item 3, with codigoItemPrincipal = 3.
            var lista = (ListaEstrutura)Session["ListaItens"];
            var item = lista.Find(codigo);
            if (item == null)
                throw new RuleValidationException("Item não encontrado!");

            ItemGrupoModel grupoRelacao = item.Content.Principal;
            int codigoItemRelacao = codigo;
            int? codigoItemPrincipal = null;

            if (codigofilho != null) {
                var filho = item.Content.Filhos.Find((int)codigofilho);
                if (filho == null)
                    throw new RuleValidationException("Item não encontrado!");
                grupoRelacao = filho.Content;
                codigoItemRelacao = (int)codigofilho;
                codigoItemPrincipal = codigo;
            }

            var pedidoBridge = new PedidoBridge();
            // origem is passed on so the POST can return to the page that opened the editor.
            var itemView = pedidoBridge.CriarItemView(grupoRelacao, codigoItemRelacao, codigoItemPrincipal, origem);
            itemView.ThrowWhenFalse();

            var itemModel = itemView.Model;

            return View(itemModel);
        }

        [HttpPost]
        public ActionResult ItemPedido(ItemPedidoViewModels model) {
            // Saves complements and notes from the editor into the session item, then recalculates
            // its totals.
            string actionName = "ItemPedido";
            ControllerExtensions.LogLastExecution(this, actionName, CurrentUserComanda);

            // When CodigoItemPai is set, the list entry is the parent and CodigoItem names the
            // child. For example, CodigoItem 1 with CodigoItemPai 3 looks up item 3 and then its
            // child 1.
            int codigo = (int)model.CodigoItem;
            int? codigoPrincipal = null;

            if (model.CodigoItemPai != null) {
                codigo = (int)model.CodigoItemPai;
                codigoPrincipal = model.CodigoItem;
            }

            var pedido = (PedidoMobileModel)Session["PedidoModel"];
            var lista = (ListaEstrutura)Session["ListaItens"];

            var item = lista.Find(codigo);
            if (item == null)
                throw new RuleValidationException("Item não encontrado!");

            ItemGrupoModel grupoRelacao = item.Content.Principal;

            // Stays null when the main group is edited; this decides which group receives the
            // result below.
            Sequence32<ItemGrupoModel> filhoREf = null;

            if (codigoPrincipal != null) {
                filhoREf = item.Content.Filhos.Find((int)codigoPrincipal);
                if (filhoREf == null)
                    throw new RuleValidationException("Item não encontrado!");
                grupoRelacao = filhoREf.Content;
            }


            var pedidoBridge = new PedidoBridge();
            // The adjusted group replaces the main group or the child group, so edits apply to the
            // group that was opened.
            var grupoRel = pedidoBridge.AjustarComplementoObsGrupo(model, grupoRelacao, CurrentUserComanda.CodigoContato);
            grupoRel.ThrowWhenFalse();

            if (filhoREf == null) {
                item.Content.Principal = grupoRel.Model;
            }
            else {
                filhoREf.Content = grupoRel.Model;
            }

            // Totals are recalculated for the whole structure, because changing any group can
            // change the item's price.
            var calcularTotaisResponse = AppFacade.CriarServiceFactory().CriarVendaHubService().CalcularValorEstrutura(item.Content);
            calcularTotaisResponse.ThrowWhenFalse();

            item.Content = calcularTotaisResponse.Model;

            // The recalculated item replaces the one in the list before the list is written back
            // to Session.
            lista.Replace(item);
            Session["ListaItens"] = lista;

            ControllerExtensions.LogExecution(this, actionName);

            // Returns to Review when the editor was opened from there; otherwise it returns to the
            // order screen for the session order number.
            if (model.Origem == "Review") {
                return RedirectToAction("Review");
            }

            return RedirectToAction("Create", new { numero = pedido.Numero });
        }

        /// <summary>
        /// Opens the combo form. When every combo part already has a selected option, the combo is
        /// built and added at once without showing the form. An empty ComboItens also counts as all
        /// selected, because All returns true for no elements.
        /// </summary>
        public ActionResult AddCombo(int id) {
            var pedido = (PedidoMobileModel)Session["PedidoModel"];
            var pedidoBridge = new PedidoBridge();

            var modelResponse = pedidoBridge.CriarComboViewModel(id);
            modelResponse.ThrowWhenFalse();
            var model = modelResponse.Model;

            var comboItensValidos = model.ComboItens.All(ci => ci.OpcaoSelecionada != null);
            if (comboItensValidos) {
                try {
                    var itemEstruturaResponse = pedidoBridge.CriarEstruturaCombo(model, CurrentUserComanda.CodigoContato);
                    itemEstruturaResponse.ThrowWhenFalse();

                    var listaItens = ((ListaEstrutura)Session["ListaItens"]);
                    listaItens.Add(itemEstruturaResponse.Model);

                    Session["ListaItens"] = listaItens;

                    Success(PedidoControllerRes.ComboAdd);
                    return RedirectToAction("Create", new { numero = pedido.Numero });
                }
                catch (Exception ex) {
                    Danger(string.Format(PedidoControllerRes.ErroAddPedido, ex.Message));
                    // On failure the form is shown, so the user can choose the options and
                    // post them instead of being sent back to this action again.
                    return View(model);
                }
            }

            // Each part gets an empty selection and product so the form can bind to them.
            foreach (var item in model.ComboItens) {
                item.OpcaoSelecionada = new ComboItemOpcaoSelecionada();
                item.OpcaoSelecionada.Produto = new ProdutoViewModel();
            }
            return View(model);
        }

        [HttpPost]
        public ActionResult AddCombo(AddComboViewModel model) {
            try {
                string actionName = "AddCombo";
                ControllerExtensions.LogLastExecution(this, actionName, CurrentUserComanda);

                var pedidoBridge = new PedidoBridge();
                var itemEstruturaResponse = pedidoBridge.CriarEstruturaCombo(model, CurrentUserComanda.CodigoContato);
                itemEstruturaResponse.ThrowWhenFalse();

                var listaItens = ((ListaEstrutura)Session["ListaItens"]);
                listaItens.Add(itemEstruturaResponse.Model);

                Session["ListaItens"] = listaItens;

                var pedido = (PedidoMobileModel)Session["PedidoModel"];

                ControllerExtensions.LogExecution(this, actionName);

                return RedirectToAction("Create", new { numero = pedido.Numero });
            }
            catch (Exception ex) {
                Danger(string.Format(PedidoControllerRes.ErroAddPedido, ex.Message));
                return RedirectToAction("AddCombo", new { id = model.CodigoProduto });
            }
        }

        public ActionResult AddProdutoTamanho(int id) {
            // Brings back validation errors that the POST stored in TempData before redirecting,
            // so they survive the redirect.
            var modelState = TempData["ModelState"] as ModelStateDictionary; ;
            if (modelState != null) {
                ModelState.Merge(modelState);
            }

            var pedidoBridge = new PedidoBridge();
            var modelResponse = pedidoBridge.CriarProdutoTamanhoViewModel(id);
            modelResponse.ThrowWhenFalse();

            var model = modelResponse.Model;

            return View(model);
        }

        [HttpPost]
        public ActionResult AddProdutoTamanho(ItemPedidoTamanhoViewModels model) {
            // validações
            try {
                string actionName = "AddProdutoTamanho";
                ControllerExtensions.LogLastExecution(this, actionName, CurrentUserComanda);

                // A size below 1 means none was picked. The field error is recorded, and the
                // exception only jumps to the redirect below.
                if (model.Tamanho < 1) {
                    ModelState.AddModelError("Tamanho", PedidoControllerRes.SelecioneTamanho);
                    throw new RuleValidationException("Tamanho inválido!");
                }

                // Other binding errors take the same path, with no extra notice.
                if (ModelState.IsValid == false) {
                    throw new RuleValidationException("Modelo inválido!");
                }

                var pedidoBridge = new PedidoBridge();
                var itemEstruturaResponse = pedidoBridge.CriarEstruturaTamanho(model, CurrentUserComanda.CodigoContato);
                itemEstruturaResponse.ThrowWhenFalse();

                var novoItem = itemEstruturaResponse.Model;
                var pedido = (PedidoMobileModel)Session["PedidoModel"];
                var listaItens = ((ListaEstrutura)Session["ListaItens"]);

                // The new sized item is appended to the session list, and the user returns to the
                // order screen.
                listaItens.Add(novoItem);

                Session["ListaItens"] = listaItens;

                ControllerExtensions.LogExecution(this, actionName);

                return RedirectToAction("Create", new { numero = pedido.Numero });
            }
            catch (RuleValidationException) {
                // vai para o return configurado no final do bloco catch
            }
            catch (Exception ex) {
                Danger(string.Format(PedidoControllerRes.ErroAddPedido, ex.Message));
            }

            // The current ModelState is stored so the GET can merge it back and show the errors.
            TempData["ModelState"] = ModelState;
            return RedirectToAction("AddProdutoTamanho", new { id = model.CodigoProduto });
        }

        [HttpPost]
        public PartialViewResult ComplementosProdutoTamanhoFracionadoPrincipal(int[] codigosProdutoDetalhe) {
            var pedidoBridge = new PedidoBridge();
            var complementosResponse = pedidoBridge.SelecionarComplementosTamanhoFracionado(codigosProdutoDetalhe);
            complementosResponse.ThrowWhenFalse();

            return PartialView("_ComplementosProdutoTamanhoPartial", complementosResponse.Model);
        }

        [HttpPost]
        public PartialViewResult ObservacoesProdutoTamanhoFracionadoPrincipal(int[] codigosProdutoDetalhe) {
            var pedidoBridge = new PedidoBridge();
            var observacoesResponse = pedidoBridge.SelecionarObservacoesTamanhoFracionado(codigosProdutoDetalhe);
            observacoesResponse.ThrowWhenFalse();

            return PartialView("_ObservacoesProdutoTamanhoPartial", observacoesResponse.Model);
        }


        /// <summary>
        /// Copies an item into an order that is already stored, identified by codigoPedido, instead
        /// of into the session list. numeroPedido stays 0 if the order lookup fails, so the
        /// redirect then goes to Details with numero 0.
        /// </summary>
        public ActionResult AddOneMore(int id, int codigoPedido) {
            int numeroPedido = 0;
            try {
                string actionName = "AddOneMore";
                ControllerExtensions.LogLastExecution(this, actionName, CurrentUserComanda);

                var request = this.CriarInfoAmbienteParam();

                var vendaService = AppFacade.CriarServiceFactory().CriarVendaHubService();
                var pedidoInfo = vendaService.SelecionarVisao(codigoPedido);
                pedidoInfo.ThrowWhenFalse();
                numeroPedido = (int)pedidoInfo.Model.Numero;

                var pedidoBridge = new PedidoBridge();
                pedidoBridge.CopiarItem(id, codigoPedido, request).ThrowWhenFalse();

                // Clearing the list makes the next Create take its database branch, because a null
                // list fails the Count > 0 check.
                Session["ListaItens"] = null;

                ControllerExtensions.LogExecution(this, actionName);

                Success(PedidoControllerRes.ItemAcrescido);
            }
            catch (ResponseException ex) {
                AppFacade.Logger?.WriteResponse(ex.Response, null, "AddOneMore");
                // The service's error text is appended straight after the fixed message.
                Danger("Ocorreu um erro ao tentar adicionar novo item." + ex.Response.ErrorMessage);
            }
            catch (Exception ex) {
                AppFacade.Logger?.WriteException(ex, null, "AddOneMore");
                Danger("Ocorreu um erro ao tentar adicionar novo item." + ex.InnerException);
            }

            return RedirectToAction("Details", "Home", new { numero = numeroPedido });
        }

        [HttpPost]
        public ActionResult AddOrDel(decimal qtde, int? codigo = null, int? codigoProduto = null) {
            Sequence32<CmnSrv.Pedidos.ItemPedidoModels.ItemEstruturaModel> item = null;
            var itens = (ListaEstrutura)Session["ListaItens"];
            try {
                string actionName = "AddOrDel";
                ControllerExtensions.LogLastExecution(this, actionName, CurrentUserComanda);

                var pedidoBridge = new PedidoBridge();
                var itemResponse = pedidoBridge.AumentarOuDiminuir(itens, qtde, codigo, codigoProduto, PedidoOrigens.ComandaMobile);
                itemResponse.ThrowWhenFalse();
                item = itemResponse.Model;

                Session["ListaItens"] = itens;

                ControllerExtensions.LogExecution(this, actionName);
            }
            catch (Exception ex) {
                AppFacade.Logger?.WriteException(ex, null, "AddOrDel");
                Danger("Ocorreu um erro ao adicionar o item");
            }

            return Json(new { itemAlterado = item });
        }

        [HttpPost]
        public void DelAll(int codigo) {
            var itens = (ListaEstrutura)Session["ListaItens"];
            try {
                string actionName = "DelAll";
                ControllerExtensions.LogLastExecution(this, actionName, CurrentUserComanda);

                var pedidoBridge = new PedidoBridge();
                pedidoBridge.Remover(itens, codigo).ThrowWhenFalse();

                Session["ListaItens"] = itens;

                ControllerExtensions.LogExecution(this, actionName);
            }
            catch (Exception ex) {
                AppFacade.Logger?.WriteException(ex, null, "DelAll");
                Danger("Ocorreu um erro ao remover o item");
            }
        }



        [ActionName("CreateCliente")]
        public PartialViewResult _CreateCliente(string search) {
            return PartialView("_CreateCliente", new ClienteViewModel { Nome = search });
        }

        [ActionName("CreateCliente")]
        [HttpPost]
        public ActionResult _CreateCliente(ClienteViewModel model) {
            // Registers a customer or reuses an existing one, then answers with JSON that holds
            // the code and display text. Validation or save errors return the form with messages.
            try {

                var cepWebservice = new CALVONO.Common.CepEndereco.CepEnderecoService();
                SingleResponse<EnderecoWsModel> enderecoResponse = new SingleResponse<EnderecoWsModel>();

                bool atualizarEndereco = false;

                // The CEP is looked up only when one was entered, and a failed lookup becomes an
                // error on the Cep field.
                if (!string.IsNullOrWhiteSpace(model.Cep)) {
                    enderecoResponse = cepWebservice.RetornaEnderecoPorCep(model.Cep);
                    if (!enderecoResponse.Success)
                        ModelState.AddModelError("Cep", enderecoResponse.ErrorMessage);
                }

                if (!ModelState.IsValid) {
                    return PartialView("_CreateCliente", model);
                }

                // An existing CF-type contact is looked for first by phone, then by email when one
                // was given.
                var cliente = db.CONTATOS.ListarPorTipoAndNome("CF", null)
                    .FirstOrDefault(c => c.FONEPRINCIPAL == model.Telefone);

                if (cliente == null && !string.IsNullOrEmpty(model.Email)) {
                    cliente = db.CONTATOS.ListarPorTipoAndNome("CF", null)
                    .FirstOrDefault(c => c.EMAIL == model.Email);
                }

                if (cliente == null) {
                    cliente = db.CONTATOS.Create();
                    cliente.NOME = model.Nome;
                    cliente.EMAIL = model.Email;
                    cliente.FONEPRINCIPAL = model.Telefone;
                    cliente.CEP = model.Cep;

                    // The street is filled in later by CadastrarOuAtualizarEndereco, which copies
                    // the first address onto the contact.
                    cliente.ENDERECO = null;
                    cliente.NUMERO = model.Numero;
                    cliente.BLOQUEARVENDAAPOSLIMITE = "S";
                    cliente.REFERENCIA = "Comanda Mobile";
                    cliente.COMPLEMENTO = "Comanda Mobile";

                    cliente.TIPO = "CF";
                    cliente.DATAINSERT = DateTime.Now;
                    db.CONTATOS.Add(cliente);
                    // Saving here gives the new contact its CODIGO, which the address record
                    // needs.
                    db.SaveChanges();

                    // A new customer always gets an address record, even without a CEP lookup; it
                    // then holds only the number.
                    atualizarEndereco = true;
                }

                // An existing customer's address is touched only when the CEP lookup returned an
                // address.
                if ((enderecoResponse.Success && enderecoResponse.Model != null) || atualizarEndereco)
                    CadastrarOuAtualizarEndereco(cliente, enderecoResponse.Model, model.Numero);

                return Json(new { success = true, codigo = cliente.CODIGO, nometelefone = cliente.NomeTelefone });
            }
            catch (Exception ex) {
                ModelState.AddModelError("Nome", "Não foi possível cadastrar o cliente. Erro: " + (ex.InnerException ?? ex).Message);
                return PartialView("_CreateCliente", model);
            }
        }

        /// <summary>
        /// Updates or adds an address for a contact. Among addresses with no DATADELETE, one counts
        /// as the same when street, number, district, city, state and CEP are all equal, ignoring
        /// case; two nulls count as equal. A match only has its fields refreshed and DATAUPDATE
        /// set.
        /// </summary>
        private void CadastrarOuAtualizarEndereco(CONTATOS cliente, EnderecoWsModel infoEndereco, string numero) {

            var enderecos = cliente.ENDERECOS.Where(w => w.DATADELETE == null);

            ENDERECO enderecoSelecionado = null;
            if (infoEndereco != null) {
                enderecoSelecionado = enderecos
                    .FirstOrDefault(item => {
                        if (item.LOGRADOURO?.ToLower() == infoEndereco.Logradouro?.ToLower())
                            if (item.NUMERO?.ToLower() == numero?.ToLower())
                                if (item.BAIRRO?.ToLower() == infoEndereco.Bairro?.ToLower())
                                    if (item.CIDADE?.ToLower() == infoEndereco.Cidade?.ToLower())
                                        if (item.UF?.ToLower() == infoEndereco.UF?.ToLower())
                                            if (item.CEP?.ToLower() == infoEndereco.Cep?.ToLower())
                                                return true;
                        return false;
                    });
            }

            if (enderecoSelecionado != null) {
                //Atualizar o endereço
                enderecoSelecionado.LOGRADOURO = infoEndereco?.Logradouro;
                enderecoSelecionado.NUMERO = numero;
                enderecoSelecionado.BAIRRO = infoEndereco?.Bairro;
                enderecoSelecionado.CEP = infoEndereco?.Cep;
                enderecoSelecionado.CIDADE = infoEndereco?.Cidade;
                enderecoSelecionado.UF = infoEndereco?.UF;
                enderecoSelecionado.DATAUPDATE = DateTime.Now;
            }
            else {
                //Cadastrar o endereço
                enderecoSelecionado = new ENDERECO {
                    CODIGOCONTATO = cliente.CODIGO,
                    LOGRADOURO = infoEndereco?.Logradouro,
                    NUMERO = numero,
                    BAIRRO = infoEndereco?.Bairro,
                    CEP = infoEndereco?.Cep,
                    CIDADE = infoEndereco?.Cidade,
                    UF = infoEndereco?.UF,
                    DATAINSERT = DateTime.Now
                };

                // A new address becomes the main one only when the contact has no main address
                // yet. In that case its fields are also copied onto the contact itself.
                if (enderecos.Any(a => a.PRINCIPAL)) {
                    enderecoSelecionado.PRINCIPAL = false;
                    enderecoSelecionado.DESCRICAO = PedidoControllerRes.OutrosQr;
                }
                else {
                    enderecoSelecionado.PRINCIPAL = true;
                    enderecoSelecionado.DESCRICAO = PedidoControllerRes.Principal;

                    cliente.ENDERECO = enderecoSelecionado.LOGRADOURO;
                    cliente.NUMERO = enderecoSelecionado.NUMERO;
                    cliente.BAIRRO = enderecoSelecionado.BAIRRO;
                    cliente.CEP = enderecoSelecionado.CEP;
                    cliente.CIDADE = enderecoSelecionado.CIDADE;
                    cliente.UF = enderecoSelecionado.UF;
                }

                cliente.ENDERECOS.Add(enderecoSelecionado);
            }

            // Saving before the background task gives a new address its CODIGO, which the task
            // uses to load it.
            db.SaveChanges();
            ConfiguracaoService configService = new ConfiguracaoService(null, db);
            // Geocoding starts only when a Maps key is configured, and it runs in the background
            // without being awaited.
            if (configService.RetornarConfiguracao<string>(ParametrosEnum.ChaveLocalGoogleMapsApi).Model != null)
                Task.Run(() => obterGeolocalizacaoPorEndereco(enderecoSelecionado.CODIGO));
        }

        /// <summary>
        /// Uses its own ConsumerContext because it runs apart from the request. Any error ends it
        /// quietly, and the address is left without coordinates.
        /// </summary>
        private async Task obterGeolocalizacaoPorEndereco(int codigoEndereco) {
            try {
                using (var db = new ConsumerContext()) {
                    var endereco = db.ENDERECO.Find(codigoEndereco);
                    string apiKey = new ConfiguracaoService(null, db).RetornarConfiguracao<string>(ParametrosEnum.ChaveLocalGoogleMapsApi).Model;

                    Location loc = (await new MapasApi(apiKey).ObterLatitudeLongitudeAsync(endereco.LOGRADOURO, endereco.NUMERO, endereco.BAIRRO, endereco.CIDADE, endereco.UF, endereco.CEP))?.Model?.geometry?.location;

                    // Coordinates are saved only when the Maps result contains a location.
                    if (loc != null) {

                        endereco.LAT = loc.lat;
                        endereco.LON = loc.lng;

                        // A main address also copies its coordinates to the contact, matching how
                        // its street data was copied.
                        if (endereco.PRINCIPAL) {
                            endereco.CONTATOS.LAT = endereco.LAT;
                            endereco.CONTATOS.LON = endereco.LON;
                        }

                        await db.SaveChangesAsync();
                    }
                }
            }
            catch {
                return;
            }
        }

    }
}
