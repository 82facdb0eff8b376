/*
 * Backs the SmartDelivery to-deliver tab with a partial view and a JSON list of order groups ready
 * for delivery. It derives from Controller directly, and neither action uses db or
 * CurrentUserComanda.
 */
using System;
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
    public class ParaEntregaController : Controller
    {
        public ActionResult Index()
        {
            return PartialView();
        }

        public async Task<JsonResult> GetOrders()
        {
            var service = AppFacade.CriarServiceCreator().CriarSmartDeliveryService();

            var response = await service.ListarPedidosParaEntrega();
            var res = new ListResponse<SdToDeliveryGroupViewModel>();
            if (response.Success)
            {
                // Service groups are mapped with SdToDeliveryGroupViewModel.ConvertFromList. A
                // failure returns Success false with the service error appended to a fixed
                // message.
                res.Model = SdToDeliveryGroupViewModel.ConvertFromList(response.Model);
                res.Success = true;
            }
            else
            {
                res.Success = false;
                res.ErrorMessage = $"Não foi possível obter pedidos Para Entrega: {response.ErrorMessage}";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }
    }
}
