/*
 * Backs the SmartDelivery to-produce tab with three actions: a partial view, a JSON list of orders
 * waiting for production, and a POST that groups the selected orders manually. The POST passes an
 * existing group id taken from the posted model.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using System.Threading.Tasks;
using Consumer.CommonObjects.Responses;
using Consumer.Services.SmartDelivery;
using CALVONO.Common;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel;
using Consumer.Services.SmartDelivery.Models;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.Controllers
{
    [Authorize(Roles = "SmartDelivery")]
    public class ParaProduzirController : Mobile.Controllers.BaseController
    {
        public ActionResult Index()
        {
            return PartialView();
        }

        public JsonResult GetOrders()
        {
            var service = AppFacade.CriarServiceCreator().CriarSmartDeliveryService();

            // Unlike GetOrders in the other tabs, this listing call is synchronous and holds the
            // request thread until the service answers.
            var response = service.ListarPedidosParaProduzir();
            var res = new ListResponse<SdToProduceViewModel>();
            if (response.Success)
            {
                res.Model = SdToProduceViewModel.ConvertFromList(response.Model);
                res.Success = true;
            }
            else
            {
                res.Success = false;
                res.ErrorMessage = $"Não foi possível obter pedidos Para Produzir: {response.ErrorMessage}";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<JsonResult> DoGroup(SdDoGroupViewModel model)
        {
            var service = AppFacade.CriarServiceCreator().CriarSmartDeliveryService();
            // Selecteds and ExistingGroupId come straight from the posted model, together with the
            // current user's CodigoUsuario. The service response is serialized as-is, with no
            // rewording of its error.
            var response = await service.AgruparPedidosManual(model.Selecteds, CurrentUserComanda.CodigoUsuario, model.ExistingGroupId);

            return Json(response);
        }
    }
}
