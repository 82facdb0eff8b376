/*
 * Serves the waiter-facing mobile screens of the Comanda area: listing tables and tabs, opening an
 * order's details, requesting or reopening the bill, taking payment and finalizing the sale. Each
 * action builds services from AppFacade.CriarServiceFactory() and often calls ThrowWhenFalse on
 * their responses, so a failed call turns into an exception caught by the action or passed to the
 * framework. Index and Details share the "PedidoModel" and "ListaItens" session entries that hold
 * an unsaved order and its items. The JSON endpoints poll and clear the MesasChamando and
 * ItensProntosParaEntrega collections in AppSettings, and a cookie timestamp can silence the
 * ready-items poll for a while. Payment runs PagarConta, then Pagamento, then a POST to Finalizar,
 * and each step checks the order again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Enumeradores;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using CALVONO.Consumer.Mobile.Controllers;
using static CALVONO.Common.PedidoSituacoes;
using CALVONO.Consumer.Mobile.App_Code;
using Consumer.Services.V20;
using Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Commom;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Impressao;
using Newtonsoft.Json;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.Services.V20.Pedidos;
using Consumer.Resources.Mobile.Comanda.Controllers;
using Consumer.ServiceAbstractions.Services.Credenciais;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.CommonObjects;
using Consumer.Services.Pedido;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Controllers
{
    /// <summary>
    /// NoStore with Duration 0 keeps every list refresh and JSON poll from being answered from a
    /// cache, and only users in the ComandaMobile role can reach any action.
    /// </summary>
    [OutputCache(NoStore = true, Duration = 0, VaryByParam = "*")]
    [Authorize(Roles = "ComandaMobile")]
    public class HomeController : BaseController
    {
        /// <summary>
        /// GET: Comanda/Home
        /// </summary>
        /// <returns></returns>
        public async Task<ActionResult> Index()
        {
            // Any failure here, including the product configuration check failing through
            // ThrowWhenFalse, sends the user to the root Config page with an empty aviso.
            try
            {
                var f = AppFacade.CriarServiceFactory();
                // configurações
                f.CriarConfiguracaoService().RetornarConfigProduto().ThrowWhenFalse();
                // Drops a pending order whose item list is empty. If "ListaItens" is missing,
                // ?.Count gives null, null == 0 is false, and the session is left as it is.
                if (Session["PedidoModel"] != null && ((ListaEstrutura)(Session["ListaItens"]))?.Count == 0)
                {
                    Session["PedidoModel"] = null;
                    Session["ListaItens"] = null;
                }
                // Index passes null to ListarMesas, while ListarMesasComandas passes its optional
                // id through. The resulting model is the same type rendered by both views.
                var opMesas = f.CriarVendaHubService().ListarMesas(null);
                opMesas.ThrowWhenFalse();
                var model = opMesas.Model;
                // This is the only awaited call in the action, and the view model does not depend
                // on it.
                await Task.Delay(1);
                return View(model);
            }
            catch
            {
                return RedirectToAction("Config", "Home", new { area = "", aviso = "" });
            }
        }

        /// <summary>
        /// Partial refresh of the table list. There is no try/catch, so a failed listing throws out
        /// of the action instead of redirecting.
        /// </summary>
        public async Task<ActionResult> ListarMesasComandas(int? id = null)
        {
            var opMesas = AppFacade.CriarServiceFactory().CriarVendaHubService().ListarMesas(id);
            opMesas.ThrowWhenFalse();
            var model = opMesas.Model;
            await Task.Delay(1);
            return PartialView("_ListaMesasComandas", model);
        }

        public ActionResult Details(int numero)
        {
            try
            {
                var f = AppFacade.CriarServiceFactory();
                var vendaService = f.CriarVendaHubService();
                var financeiroService = f.CriarFinanceiroHubService();
                var acessoService = f.CriarAcessoService();
                var ContatoService = f.CriarContatoService();

                // An order already in session with at least one item wins over the requested
                // number: the user goes to Pedido Review before anything is loaded.
                PedidoMobileModel pedido = (PedidoMobileModel)Session["PedidoModel"];
                ListaEstrutura listaEstrutura = (ListaEstrutura)Session["ListaItens"];
                if (pedido != null && listaEstrutura?.Count > 0)
                    return RedirectToAction("Review", "Pedido");
                // A null model means no open order exists for this number, so the user is sent to
                // create one with the same numero.
                var pedidoResp = vendaService.SelecionarNumeroAberto(numero);
                pedidoResp.ThrowWhenFalse();
                pedido = pedidoResp.Model;
                if (pedido == null)
                    return RedirectToAction("Create", "Pedido", new { numero = numero });


                var respInfoUsuario = ContatoService.SelecionarUsuarioInfo(User.Identity.Name);
                respInfoUsuario.ThrowWhenFalse();
                var infoUsuario = respInfoUsuario.Model;

                // Edit validation runs as the current user with Comanda origin. A refusal raises
                // an exception, which the ResponseException handler below turns into a warning and
                // a return to Index.
                if (pedido.Codigo.HasValue)
                {
                    var etapa = new ValidacaoEdicaoParam { Origem = OrigemOperacao.Comanda, CodigoUsuario = infoUsuario.Codigo };
                    vendaService.ValidarEdicao(pedido.Codigo.Value, etapa).ThrowWhenFalse();
                }
                var bridge = new PedidoBridge();
                // Items are read from PedidoBridge into a fresh ListaEstrutura that replaces the
                // session copy for this view only. Nothing is written back to the session.
                var lItens = bridge.ListarEstrutura(pedido.Codigo.Value);
                lItens.ThrowWhenFalse();
                listaEstrutura = new ListaEstrutura();
                listaEstrutura.Load(lItens.Model);

                // IsCieloLio is true whenever the "PaymentMethodsLIO" cookie is present with a
                // value, whatever that value is.
                var Model = new PedidoDetalheViewModel
                {
                    Pedido = pedido,
                    Itens = listaEstrutura,
                    IsCieloLio = Request.Cookies.Get("PaymentMethodsLIO")?.Value == null ? false : true
                };

                // HabilitarPagamento comes from the Cancelamento permission checked by user code.
                // The closing flag below uses FechamentoDePedido checked by user name.
                var resp = acessoService.VerificarPermissaoOuAdmin(infoUsuario.Codigo, Permissoes.Cancelamento);
                resp.ThrowWhenFalse();
                ViewBag.HabilitarPagamento = resp.Model;

                resp = acessoService.VerificarPermissaoOuAdmin(User.Identity.Name, Permissoes.FechamentoDePedido);
                resp.ThrowWhenFalse();
                Model.HabilitarFechamentoPedido = resp.Model;

                // The flag is true for exactly the two tag values "M-P2" and "M-NV", and false for
                // any other tag, including null.
                ViewBag.ProcessandoNovosItens = Model.Pedido.Tag == "M-P2" || Model.Pedido.Tag == "M-NV";

                if (pedido.Codigo.HasValue)
                {

                    var resumoResp = vendaService.SelecionarResumoValores(pedido.Codigo.Value);
                    resumoResp.ThrowWhenFalse();
                    Model.ResumoValores = resumoResp.Model;
                }

                return View(Model);

            }
            catch (ResponseException ex)
            {
                // Service failures raised as ResponseException log the full response and show a
                // warning. Any other exception is logged with its stack and shown as an error, and
                // both paths return to Index.
                AppFacade.Logger?.WriteResponse(ex.Response);
                Warning(ex.Message);
                return RedirectToAction("Index", "Home");
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                Danger($"Erro ao analisar o pedido: {ex.Message}");
                return RedirectToAction("Index", "Home");
            }
        }

        public ActionResult PedirConta(int CodigoPedido, string Pedir = "S")
        {
            try
            {
                // Starts from "no closing status, no value refresh". The branch below changes
                // exactly one of these two fields.
                var input = new DefinicaoStatusFechamentoParam()
                {
                    OrigemOperacao = OrigemOperacao.Comanda,
                    StatusFechamento = PedidosStatusFechamento.Nenhum,
                    AtualizarValores = false
                };

                // Pedir is compared with the OpcoesSN constants: "S" asks for the bill by marking it
                // SolicitouFechamento, and any other value reopens it and asks the service to
                // refresh the totals.
                if (Pedir == OpcoesSN.Sim)
                {
                    input.StatusFechamento = PedidosStatusFechamento.SolicitouFechamento;
                }
                else
                {
                    input.AtualizarValores = true;
                }

                var service = AppFacade.CriarServiceFactory().CriarVendaHubService();
                service.DefinirStatusFechamento(CodigoPedido, input).ThrowWhenFalse();

                // Asking for the bill ends at the table list. Reopening loads the order's view to
                // get its number, because Details looks orders up by number and not by code.
                if (Pedir == OpcoesSN.Sim)
                {
                    Success(HomeControllerRes.PedidoFechado);
                    return RedirectToAction("Index", "Home");
                }
                else
                {
                    Success(HomeControllerRes.PedidoReaberto);
                    var opVisao = service.SelecionarVisao(CodigoPedido);
                    // The order status has already changed at this point, so a failed lookup only
                    // affects where the user lands.
                    if (!opVisao.Success)
                    {
                        Warning(HomeControllerRes.ErroLocalizarOPedido);
                        return RedirectToAction("Index", "Home");
                    }

                    var pedidoVisao = opVisao.Model;
                    return RedirectToAction("Details", "Home", new { numero = pedidoVisao.Numero });
                }
            }
            catch (ResponseException ex)
            {
                AppFacade.Logger?.WriteResponse(ex.Response);
                Warning(ex.Message);
                return RedirectToAction("Index", "Home");
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                Danger(ex.Message);
                return RedirectToAction("Index", "Home");
            }
        }

        /// <summary>
        /// Runs the checks that come before payment: the user must have an open cash register and
        /// the order must be in the Aberto situation. Only after both does it redirect to
        /// Pagamento.
        /// </summary>
        public ActionResult PagarConta(int CodigoPedido, int Numero)
        {
            var service = AppFacade.CriarServiceFactory().CriarVendaHubService();

            var opCaixa = service.VerificarCaixaAberto(User.Identity.Name);
            if (!opCaixa.Success)
            {
                // With an empty argument array, String.Format returns the text unchanged.
                Warning(String.Format("Ocorreu um erro ao verificar o caixa", System.Array.Empty<object>()));
                return RedirectToAction("Index", "Home");
            }


            // A successful response with no value means the user has no open cash register. The
            // user goes back to the order's Details by Numero so they stay on the same table.
            if (!opCaixa.Model.HasValue)
            {
                Danger(HomeControllerRes.AbrirSeuCaixa);
                return RedirectToAction("Details", "Home", new { numero = Numero });
            }

            var opVisao = service.SelecionarVisao(CodigoPedido);
            if (!opVisao.Success || opVisao.Model == null)
            {
                Warning(HomeControllerRes.ErroLocalizarOPedido);
                return RedirectToAction("Index", "Home");
            }

            // Any situation other than Aberto blocks payment here.
            if (opVisao.Model.SituacaoEnum != PedidoSituacoes.Aberto)
            {
                Warning("Pedido não permite pagamento");
                return RedirectToAction("Index", "Home");
            }

            return RedirectToAction("Pagamento", "Home", new { CodigoPedido = CodigoPedido });
        }

        /// <summary>
        /// Repeats the lookup and the Aberto check from PagarConta, so a direct request to
        /// Pagamento is held to the same rules. It has no try/catch, so ThrowWhenFalse failures
        /// propagate.
        /// </summary>
        public ActionResult Pagamento(int CodigoPedido)
        {
            var f = AppFacade.CriarServiceFactory();
            var vendaService = f.CriarVendaHubService();
            var financeiroService = f.CriarFinanceiroHubService();


            var Visao = vendaService.SelecionarVisao(CodigoPedido);
            if (!Visao.Success || Visao.Model == null)
            {
                Warning(HomeControllerRes.ErroLocalizarOPedido);
                return RedirectToAction("Index", "Home");
            }

            var pedidoVisao = Visao.Model;

            if (pedidoVisao.SituacaoEnum != PedidoSituacoes.Aberto)
            {
                Warning("Pedido não permite pagamento");
                return RedirectToAction("Index", "Home");
            }

            // NumeroMesa becomes 0 when the order has no number.
            var Model = new PagamentosViewModel
            {
                CodigoPedido = pedidoVisao.Codigo,
                NumeroMesa = pedidoVisao.Numero.GetValueOrDefault()
            };

            FiscalConfig mapFiscal = ConfiguracaoFlyweight.GetFiscalConfig(false);
            Model.FiscalAtivo = mapFiscal.Ativo;

            var acessoService = f.CriarAcessoService();
            var resp = acessoService.VerificarPermissaoOuAdmin(User.Identity.Name, Permissoes.FechamentoDePedido);
            resp.ThrowWhenFalse();
            Model.HabilitarFechamentoPedido = resp.Model;

            var resumoResp = vendaService.SelecionarResumoValores(CodigoPedido);
            resumoResp.ThrowWhenFalse();
            var resumo = resumoResp.Model;

            // The nullable totals for discount, service and IVA fall back to 0. ValorItens,
            // ValorTotal, paid and remaining are copied as the summary gives them.
            Model.ValorDesconto = resumo.Totais.ValorDesconto.GetValueOrDefault();
            Model.ValorTotalItens = resumo.Totais.ValorItens;
            Model.ValorTotalServico = resumo.Totais.ValorServico.GetValueOrDefault();
            Model.ValorTotalIva = resumo.Totais.ValorIva.GetValueOrDefault();
            Model.ValorTotalPagar = resumo.Totais.ValorTotal;
            Model.ValorTotalPago = resumo.ValorTotalPago;
            Model.ValorRestantePagar = resumo.ValorRestantePagar;

            // Payments already recorded for the order come from the finance service. A failure
            // here discards the model built so far and returns to Index.
            var opPag = financeiroService.SelecionarVisao(CodigoPedido);
            if (!opPag.Success)
            {
                Warning("Não foi possível listar os pagamentos");
                return RedirectToAction("Index", "Home");
            }
            Model.Pagamentos = opPag.Model.ToList();

            return View(Model);
        }

        /// <summary>
        /// Steps run in order: load the user, validate finalization, attach the fiscal document if
        /// one was typed, then finalize. Any failure returns to Pagamento for the same order, and
        /// success goes to Index.
        /// </summary>
        [HttpPost]
        public ActionResult Finalizar(PagamentosViewModel model)
        {
            var f = AppFacade.CriarServiceFactory();
            var contatoService = f.CriarContatoService();
            var vendaService = f.CriarVendaHubService();


            var infoUsuario = contatoService.SelecionarUsuarioInfo(User.Identity.Name);
            if (!infoUsuario.Success)
            {
                Warning(infoUsuario.Message);
                return RedirectToAction("Pagamento", new { CodigoPedido = model.CodigoPedido });
            }
            var usuario = infoUsuario.Model;

            var etapa = new ValidacaoFinalizacaoParam { Origem = OrigemOperacao.Comanda, CodigoUsuario = usuario.Codigo };
            var esp = vendaService.ValidarFinalizacao(model.CodigoPedido, etapa);
            if (!esp.Success)
            {
                // Validation errors are merged into one HTML string so every reason appears in a
                // single warning.
                var message = ToHtmlErrorMessage(esp);
                Warning(message);
                return RedirectToAction("Pagamento", new { CodigoPedido = model.CodigoPedido });
            }

            if (!String.IsNullOrEmpty(model.DocumentoEmissaoFiscal))
            {
                DocumentoClienteParam param = new DocumentoClienteParam();
                // The enum is converted through its integer value, so the posted type and
                // TiposDocumentoDestinatario must share numeric values.
                param.Tipo = (TiposDocumentoDestinatario)((int)model.TipoDocumentoEmissaoFiscal);
                // The typed document goes through Helper.RetornaNumerosApenas before it is sent to
                // the service.
                param.Numero = Helper.RetornaNumerosApenas(model.DocumentoEmissaoFiscal);
                esp = vendaService.AtribuirDocumento(model.CodigoPedido, param);
                if (!esp.Success)
                {
                    Warning(esp.Message);
                    return RedirectToAction("Pagamento", new { CodigoPedido = model.CodigoPedido });
                }
            }

            ///pagamento
            FinalizacaoVendaParam parafim = new FinalizacaoVendaParam();
            parafim.CodigoUsuario = usuario.Codigo;
            parafim.OrigemOperacao = OrigemOperacao.Comanda;
            esp = vendaService.Finalizar(model.CodigoPedido, parafim);
            if (esp.Success)
            {
                Success(String.Format(esp.Message));
                return RedirectToAction("index");
            }

            var msgerro = ToHtmlErrorMessage(esp);
            Warning(msgerro);
            return RedirectToAction("Pagamento", new { CodigoPedido = model.CodigoPedido });
        }

        /// <summary>
        /// Starts from ErrorMessage, or "Erro(s)" when it is null, and appends each listed error
        /// after a break. For example, a null message with errors A and B gives "Erro(s)&lt;br&gt;
        /// - A&lt;br&gt; - B".
        /// </summary>
        private static string ToHtmlErrorMessage(IExecutionResponse resp)
        {
            var term = resp.ErrorMessage ?? "Erro(s)";
            foreach (var line in resp.ErrorMessages)
            {
                term += "<br> - " + line;

            }
            return term;
        }

        /// <summary>
        /// Returns one {Numero} object per table currently calling, and GET is allowed so the page
        /// can poll it.
        /// </summary>
        public JsonResult VerificarMesaChamando()
        {
            return Json(AppSettings.MesasChamando.Select(p => new { Numero = p }).ToList(), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult AtenderMesaChamando(int numeroMesa)
        {
            // Only the first waiter to answer finds the table, removes it and gets MesaAguardando.
            // Later calls for the same table get IniciouAtend.
            if (AppSettings.MesasChamando.Contains(numeroMesa))
            {
                AppSettings.MesasChamando.Remove(numeroMesa);
                return Json(new { icone = "fa fa-check-circle", mensagem = HomeControllerRes.MesaAguardando });
            }

            return Json(new { icone = "fa fa-info-circle", mensagem = HomeControllerRes.IniciouAtend });
        }

        public JsonResult VerificarItensProntos()
        {
            try
            {
                // While the Minutes component of the time since the silencing timestamp is 5 or
                // less, the action returns null instead of a JSON list.
                if (Cookies.DesativacaoAvisoEntregaMonitor.HasValue)
                    if ((DateTime.Now - Cookies.DesativacaoAvisoEntregaMonitor.Value).Minutes <= 5)
                        return null;

                // Loads every kitchen whose code is in ItensProntosParaEntrega and returns only
                // its code and description.
                var cozinhas = db.COZINHAS.Where(p => AppSettings.ItensProntosParaEntrega.Contains(p.CODIGO)).ToList();
                return Json(cozinhas.Select(p => new { CodigoCozinha = p.CODIGO, descricao = p.DESCRICAO }).ToList(), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                // Errors are logged and answered with null, the same response the client gets
                // while notices are silenced.
                return null;
            }
        }

        [HttpPost]
        public JsonResult AtenderItemPronto(int codigoCozinha)
        {
            // Same rule as tables calling: the first call removes the kitchen code and echoes it
            // back, and repeats get GarcomAtendeu.
            if (AppSettings.ItensProntosParaEntrega.Contains(codigoCozinha))
            {
                AppSettings.ItensProntosParaEntrega.Remove(codigoCozinha);
                return Json(new { icone = "fa fa-check-circle", mensagem = HomeControllerRes.AguardandoEntrega, cozinha = codigoCozinha });
            }

            return Json(new { icone = "fa fa-info-circle", mensagem = HomeControllerRes.GarcomAtendeu });
        }

        [HttpPost]
        public JsonResult SilenciarNotificacoesItensProntos()
        {
            // Storing the current time in the cookie starts the silence window that
            // VerificarItensProntos checks.
            Cookies.DesativacaoAvisoEntregaMonitor = DateTime.Now;
            return Json(new { icone = "fa fa-info-circle", mensagem = HomeControllerRes.AvisoDesat });
        }

        [HttpGet]
        public ActionResult UltimosItens()
        {
            try
            {
                // Lists the 30 most recent items for the current user's contact. The
                // ConfigMesaOuComanda value is passed to the view model along with the list.
                var tp = new ItemService(null, db);
                var list = tp.ListarUltimosItens(30, CurrentUserComanda.CodigoContato);
                var tipoConfig = tp.ConfigMesaOuComanda();
                var Model = new UltimosItensViewModel(list, tipoConfig);
                return View(Model);
            }
            catch (Exception ex)
            {
                AppFacade.Logger?.WriteException(ex);
                Danger($"Erro ao listar os últimos itens lançados: {ex.Message}");
                return RedirectToAction("Index", "Home");
            }
        }

    }
}
