using System.Security.Claims;
using System.Web.Mvc;
using System.Web.Routing;
using CALVONO.Consumer.Data.Context;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio
{
    /// <summary>
    /// Garante ao cliente do cardápio o pedido da sessão: sem ele (sessão expirada com o cookie ainda
    /// válido) o pedido é relido pelo código do login; um pedido excluído ou inexistente vai para Excluido.
    /// O ReadOnly não tem pedido.
    /// </summary>
    public class ValidarPedidoActionFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var http = filterContext.HttpContext;
            if (!http.User.IsInRole("Cliente") || http.Session["PedidoCardapio"] != null)
                return;

            var db = new ConsumerContext();
            var pedido = db.PEDIDOS.Find(new AppUserCardapio(http.User as ClaimsPrincipal).CodigoPedido);
            if (pedido == null || pedido.DATADELETE != null)
            {
                db.Dispose();
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { area = "Cardapio", controller = "Home", action = "Excluido" }));
                return;
            }

            pedido.ITENSPEDIDO.Clear();
            http.Session["PedidoCardapio"] = pedido;
        }
    }
}
