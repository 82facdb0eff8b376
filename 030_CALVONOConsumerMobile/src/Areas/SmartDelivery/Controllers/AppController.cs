/*
 * Serves the SmartDelivery main page and its JSON endpoints for settings and order details to
 * users in the SmartDelivery role. Settings are read and saved through SdConfigurarService on the
 * controller's db context. Order data comes from the smart delivery service that AppFacade builds.
 * Each read endpoint wraps the service result in a SingleResponse or ListResponse: on success it
 * copies the model, and on failure it prefixes the service's error message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Consumer.CommonObjects.Responses;
using Consumer.Services;
using Consumer.Services.Config;
using Consumer.Services.SmartDelivery;
using Consumer.Services.SmartDelivery.Models;
using CALVONO.Common;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.SmartDelivery.ViewModel;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.Controllers
{
    [Authorize(Roles = "SmartDelivery")]
    public class AppController : Mobile.Controllers.BaseController
    {
        public ActionResult Index()
        {
            var s = new ConfiguracaoService(null, db);
            // Reads the ChaveLocalGoogleMapsApi setting as a string and passes it to the view
            // through ViewBag.
            ViewBag.ChaveLocalGoogleMapsApi = s.RetornarConfiguracao<string>(ParametrosEnum.ChaveLocalGoogleMapsApi).Model;
            return View();
        }

        public ActionResult Settings(bool asJson = false)
        {
            var service = new SdConfigurarService(null, db);
            var res = new SingleResponse<SdSettingsViewModel>();

            var configs = service.ObterConfiguracoes();
            if (configs.Success)
            {
                res.Model = new SdSettingsViewModel
                {
                    Ativo = configs.Model.Ativo,
                    AutoAgrupamentoAposSelecionar = configs.Model.AutoAgrupamentoAposSelecionar,
                    TempoLimiteEmMinutos = configs.Model.TempoLimiteEmMinutos,
                    PontoCentral = configs.Model.PontoCentral,
                    TempoAtualizacaoEmSegundos = configs.Model.TempoAtualizacaoEmSegundos,
                    PinSize = configs.Model.PinSize,
                    GrupoSugerirPor = configs.Model.GrupoSugerirPor,
                    GrupoDistanciaMaximaEmMetros = configs.Model.GrupoDistanciaMaximaEmMetros,
                    GrupoDistanciaUnificarEmMetros = configs.Model.GrupoDistanciaUnificarEmMetros,
                    GrupoQtdPedidosPadrao = configs.Model.GrupoQtdPedidosPadrao,
                };
                res.Success = true;
            }
            else
            {
                res.Success = false;
                res.ErrorMessage = $"Não foi possível carregar as configurações: {configs.ErrorMessage}";
            }

            // With asJson set, the caller always gets JSON. Otherwise it gets the _ModalSettings
            // partial on success but JSON on failure, so the client must handle both content
            // types.
            if (asJson)
                return Json(res, JsonRequestBehavior.AllowGet);
            else
            {
                if (res.Success)
                    return PartialView("_ModalSettings", res.Model);
                else
                    return Json(res, JsonRequestBehavior.AllowGet);
            }
        }

        [HttpPost]
        public async Task<ActionResult> Settings(SdSettingsViewModel model)
        {
            // When the feature is off or auto grouping is disabled, validation errors on
            // AutoAgrupamentoAposSelecionar are cleared, so an empty or invalid value there does
            // not block saving.
            if (!model.Ativo || !model.AutoAgrupamentoAtivo)
                ModelState["AutoAgrupamentoAposSelecionar"].Errors.Clear();

            if (ModelState.IsValid)
            {
                var service = new SdConfigurarService(LoggingMobile.SmartDeliveryLogger, db);

                // AutoAgrupamentoAposSelecionar is stored as 0 whenever auto grouping is off. For
                // example, AutoAgrupamentoAtivo false with 5 entered saves 0.
                var res = new SdSettingsResponse()
                {
                    Ativo = model.Ativo,
                    AutoAgrupamentoAposSelecionar = model.AutoAgrupamentoAtivo ? model.AutoAgrupamentoAposSelecionar : 0,
                    TempoLimiteEmMinutos = model.TempoLimiteEmMinutos,
                    TempoAtualizacaoEmSegundos = model.TempoAtualizacaoEmSegundos,
                    PinSize = model.PinSize,
                    GrupoSugerirPor = model.GrupoSugerirPor,
                    GrupoDistanciaMaximaEmMetros = model.GrupoDistanciaMaximaEmMetros,
                    GrupoDistanciaUnificarEmMetros = model.GrupoDistanciaUnificarEmMetros,
                    GrupoQtdPedidosPadrao = model.GrupoQtdPedidosPadrao,
                };
                // The save is tagged with the current user's CodigoUsuarioAndLogin. Afterwards the
                // browser is sent back to the SmartDelivery home.
                await service.SalvarConfiguracoes(res, CurrentUserComanda.CodigoUsuarioAndLogin);

                return Redirect("/smartdelivery");
            }
            else
            {
                // Invalid input redirects home with every model error message joined by commas in
                // the erros query parameter. For example, errors A and B give erros=A,B.
                string erros = string.Join(",", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage).ToArray());
                return Redirect($"/smartdelivery?erros={erros}");
            }
        }

        public async Task<JsonResult> GetOrder(int id)
        {
            var service = AppFacade.CriarServiceCreator().CriarSmartDeliveryService();

            var response = await service.ObterPedidoDetalhe(id);
            var res = new SingleResponse<SdOrderDetailViewModel>();
            if (response.Success)
            {
                // The service detail is mapped with SdOrderDetailViewModel.ConvertFrom.
                // GetOrderItens below follows the same shape for a list of items.
                res.Model = SdOrderDetailViewModel.ConvertFrom(response.Model);
                res.Success = true;
            }
            else
            {
                res.Success = false;
                res.ErrorMessage = $"Não foi possível carregar o pedido: {response.ErrorMessage}";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }

        public async Task<JsonResult> GetOrderItens(int id)
        {
            var service = AppFacade.CriarServiceCreator().CriarSmartDeliveryService();

            var response = await service.ObterPedidoDetalheItens(id);
            var res = new ListResponse<SdOrderDetailItemViewModel>();
            if (response.Success)
            {
                res.Model = SdOrderDetailItemViewModel.ConvertFromList(response.Model);
                res.Success = true;
            }
            else
            {
                res.Success = false;
                res.ErrorMessage = $"Não foi possível carregar os itens do pedido: {response.ErrorMessage}";
            }
            return Json(res, JsonRequestBehavior.AllowGet);
        }
    }
}
