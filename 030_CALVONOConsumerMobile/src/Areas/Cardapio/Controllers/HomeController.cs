/*
 * Runs the table-side menu flow for a signed-in customer: showing the current order, asking for
 * the bill, calling a waiter, rating the visit and leaving. Most actions find the order by the
 * code in CurrentUserCardapio and read or write it through db. Asking for the bill leads to
 * Avaliar, and rating leads to Obrigado. A deleted order sends Index to Excluido, which signs the
 * user out and clears the session.
 */
using Consumer.Resources.Mobile.Cardapio.Controllers;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Config;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Controllers;
using CALVONO.Consumer.WebCommon.Sessao;
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers
{
    [Authorize(Roles = "Cliente")]
    public class HomeController : BaseController
    {
        public ActionResult Index()
        {
            var pedido = db.PEDIDOS.Find(CurrentUserCardapio.CodigoPedido);
            // A soft-deleted order, one with DATADELETE set, is never shown. The customer is sent
            // to Excluido instead.
            if (pedido.DATADELETE != null)
            {
                return RedirectToAction("Excluido");
            }

            // If CONFIG has no rows or its rate is null, the fee falls back to the type's default
            // value.
            pedido.TaxaServico = db.CONFIG.Select(c => c.TAXASERVICO).FirstOrDefault() ?? default;
            return View(pedido);
        }
        [HttpPost]
        public ActionResult PedirConta()
        {
            // Only the closing status is requested, tagged with the mobile menu origin.
            // AtualizarValores is set to false.
            var definicaoStatusParametro = new DefinicaoStatusFechamentoParam { OrigemOperacao = OrigemOperacao.MobileCardapio,
                StatusFechamento = PedidosStatusFechamento.SolicitouFechamento, AtualizarValores = false  };

            var response = AppFacade.CriarServiceFactory().CriarVendaHubService().
                DefinirStatusFechamento(CurrentUserCardapio.CodigoPedido, definicaoStatusParametro);

            if (!response.Success)
            {
                Warning(string.Format(response.ErrorMessage), true, 5000);
                return RedirectToAction("Index", "Home");
            }
            // The order items held in session are cleared only after the service reports success.
            pedidoSession?.ITENSPEDIDO?.Clear();
            Success(HomeControllerRes.ContaSolicitada, false, 5000);
            return RedirectToAction("Avaliar");
        }

        
        /// <summary>
        /// Open to anonymous callers, so a table known only from the session can still call a
        /// waiter.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        public JsonResult ChamarGarcom()
        {
            var mesa = mesaSession;
            // The session's table is used unless the user is signed in and ordering is enabled. In
            // that case the table comes from the NUMERO of the current order.
            if (Request.IsAuthenticated && new ConfiguracaoService(null, db).RetornarConfiguracao<bool>(ParametrosEnum.HabilitarPedidos).Model)
            {
                mesa = db.PEDIDOS.Where(p => p.CODIGO == CurrentUserCardapio.CodigoPedido).Select(p => p.NUMERO).FirstOrDefault();
            }
            if (mesa != null)
            {
                // The check keeps each table in MesasChamando at most once, so repeated calls add
                // no duplicate.
                if (!AppSettings.MesasChamando.Contains((int)mesa))
                {
                    AppSettings.MesasChamando.Add((int)mesa);
                }
                return Json(new AjaxResponse<string>("<i class='fa fa-check'></i> " + HomeControllerRes.GarcomSolicitado));
            }
            else
            {
                return Json(new AjaxResponse<string>("<i class='fa fa-warning'></i> Mesa não identificada, por favor, leia o QR-Code novamente."));
            }
        }

        // GET: Cardapio/Home/Avaliar
        public ActionResult Avaliar()
        {
            var idPedido = CurrentUserCardapio.CodigoPedido;
            // An order that is already rated skips the form. A closed order only adds a notice,
            // and the form is still shown.
            if (db.PEDIDOS.IsAvaliado(idPedido))
            {
                Warning(HomeControllerRes.AvaliacaoRegistrada, false, 5000);
                return RedirectToAction("Obrigado");
            }

            if (db.PEDIDOS.IsFechado(idPedido))
            {
                Success(HomeControllerRes.ContaEncerrada, false, 5000);
            }
            return View();
        }

        // POST: Cardapio/Home/Avaliar
        [HttpPost]
        public ActionResult Avaliar(PEDIDOCARDAPIO model)
        {
            // A missing rating is rejected here, so the form is shown again with the error on
            // NOTA.
            if(model.NOTA == null)
            {
                ModelState.AddModelError("NOTA", HomeControllerRes.SelecioneNota);
            }
            if (!ModelState.IsValid)
            {
                return View(model);
            }
            var pedido = db.PEDIDOCARDAPIO.Find(CurrentUserCardapio.CodigoPedido);
            // Only the first rating is stored. Later posts leave it unchanged and get a warning.
            if (pedido.NOTA == null)
            {
                pedido.COMENTARIO = model.COMENTARIO;
                pedido.NOTA = model.NOTA;
                pedido.DATAUPDATE = DateTime.Now;
                db.SaveChanges();
                Success(HomeControllerRes.SuaAvaliacaoRegistrada, false, 5000);
            }
            else
            {
                Warning(HomeControllerRes.JaRealizouAvaliacao, false, 5000);
            }
            return RedirectToAction("Obrigado");
        }

        // GET: Cardapio/Home/Obrigado
        public ActionResult Obrigado()
        {
            var config = db.CONFIG.First();
            var mensagemCupom2 = config.MENSAGEMCUPOM2;
            // The cast makes MVC take the string as the model, not as a view name.
            return View((object)mensagemCupom2);
        }
        // GET: Cardapio/Home/Excluido
        public ActionResult Excluido()
        {
            Danger(HomeControllerRes.PedidoNaoEncontrado, false, 5000);
            Auth.SignOut();
            Session.Clear();
            Session.Abandon();
            return RedirectToAction("Index", "Home");
        }
    }
}
