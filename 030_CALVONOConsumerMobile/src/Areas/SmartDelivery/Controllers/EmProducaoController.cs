/*
 * Backs the SmartDelivery in-production tab with three actions: a partial view, a JSON list of
 * in-production order groups, and a POST that undoes an order's grouping for the current user.
 * Both data actions get a new smart delivery service from AppFacade on each request.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Consumer.CommonObjects.Responses;
using Consumer.Services.SmartDelivery;
using CALVONO.Common;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.Controllers
{
    [Authorize(Roles = "SmartDelivery")]
    public class EmProducaoController : Mobile.Controllers.BaseController
    {
        public ActionResult Index()
        {
            return PartialView();
        }

        public async Task<JsonResult> GetOrders()
        {
            var service = AppFacade.CriarServiceCreator().CriarSmartDeliveryService();

            var response = await service.ListarPedidosEmProducao();

            var res = new ListResponse<SdInProductionGroupViewModel>();
            if (response.Success)
            {
                // Groups are mapped with SdInProductionGroupViewModel.ConvertFromList. On failure,
                // Model stays unset and ErrorMessage carries the service message.
                res.Model = SdInProductionGroupViewModel.ConvertFromList(response.Model);
                res.Success = true;
            }
            else
            {
                res.Success = false;
                res.ErrorMessage = $"Não foi possível obter pedidos Em Produção: {response.ErrorMessage}";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<JsonResult> UndoGroup(int orderId)
        {
            var service = AppFacade.CriarServiceCreator().CriarSmartDeliveryService();
            // Ungrouping is sent with the order id and the current user's CodigoUsuario. No
            // AllowGet is needed because this action only accepts POST.
            var response = await service.DesagruparPedido(orderId, CurrentUserComanda.CodigoUsuario);

            var res = new SingleResponse<int>();
            if (response.Success)
            {
                res.Model = response.Model;
                res.Success = true;
            }
            else
            {
                res.Success = false;
                res.ErrorMessage = $"Não foi possível desfazer o agrupamento: {response.ErrorMessage}";
            }
            return Json(response);
        }
    }
}
