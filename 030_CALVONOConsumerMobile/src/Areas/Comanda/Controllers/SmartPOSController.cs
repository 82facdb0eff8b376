/*
 * Serves JSON to a smart POS client: a fixed marker string from Index, the item structure of an
 * order, and the plain-text receipt of an order. Both order actions parse codigoPedido with
 * int.Parse, so it must be a decimal integer string. GetOrderItems lets any exception escape,
 * while GetPrintText turns any exception into an object carrying an Error message.
 */
using System;
using System.Web;
using System.Web.Mvc;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.Comanda.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Services.V20.Pedidos;
using Consumer.ServiceAbstractions.Services.Resumos;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Responses;
using Consumer.Impressao;
using Consumer.Impressao.Services;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Controllers
{
    public class SmartPosController : Controller
    {
        // GET: Comanda/SmartPos
        public ActionResult Index()
        {
            return Json("SmartPOS", JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetOrderItems(string codigoPedido)
        {
            ListaEstrutura itemsPedido = (ListaEstrutura)Session["ListaItens"];

            PedidoBridge pedidoBridge = new PedidoBridge();
            // int.Parse throws on a null or non-numeric code such as "12a", before any lookup
            // runs.
            var response = pedidoBridge.ListarEstrutura(int.Parse(codigoPedido));
            response.ThrowWhenFalse();
            itemsPedido = new ListaEstrutura();
            itemsPedido.Load(response.Model);
            

            return Json(itemsPedido, System.Web.Mvc.JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetPrintText(string codigoPedido)
        {
            try
            {
                IGerenciadorCupomV2 gcv2 = new GerenciadorCupomV2();

                // Settings
                CupomSettings settings = gcv2.CriarCupomSettings();
                ResumoContaParam rcp = gcv2.CriarResumoContaParam();
                CupomContaV2 cupom = gcv2.CriarCupomConta(settings);
                // The receipt is built here from the order number and the account summary
                // parameters. The text manager created next is given this cupom, so this call has
                // to come first.
                cupom.MontarCupom(int.Parse(codigoPedido), rcp);
                var gerenciadorTexto = gcv2.CriarGerenciadorConteudoTexto(cupom, true);

                string texto = gerenciadorTexto.ConteudoTexto.ToString();                
                return Json(texto, System.Web.Mvc.JsonRequestBehavior.AllowGet);

            }
            catch (Exception e)
            {
                return Json(new { Error = e.Message }, System.Web.Mvc.JsonRequestBehavior.AllowGet);
            }

        }
    }
}
