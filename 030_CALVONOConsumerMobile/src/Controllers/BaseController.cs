/*
 * Base for the app's MVC controllers. Each instance owns one ConsumerContext, which is disposed
 * together with the controller. Before every action, the thread cultures are set from the regional
 * configuration. The class keeps the current order and table number in session state and queues
 * alert messages in TempData. It exposes wrappers around the claims principal, serves the layout
 * partials, and answers client lookups for users in the ComandaMobile role.
 */
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Mobile.Areas.Cardapio.Models;
using CALVONO.Consumer.Mobile.Helpers;
using Consumer.CommonObjects.Responses;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using System.Security.Claims;
using Consumer.Services.Config;
using Consumer.Services.Infra.Configuracao.API;

namespace CALVONO.Consumer.Mobile.Controllers
{
    public class BaseController : Controller
    {
        #region Variaveis de Controle

        /// <summary>
        /// Created per controller instance and shared by derived controllers; Dispose releases it,
        /// so it must not be used after the request is done.
        /// </summary>
        protected ConsumerContext db = new ConsumerContext();

        #endregion

        #region Propriedades

        /// <summary>
        /// A new wrapper is built from the current principal on each access; User as
        /// ClaimsPrincipal gives null when the principal is not claims-based.
        /// </summary>
        public AppUserComanda CurrentUserComanda => new AppUserComanda(User as ClaimsPrincipal);

        public AppUserCardapio CurrentUserCardapio => new AppUserCardapio(User as ClaimsPrincipal);

        protected IAuthenticationManager Auth => HttpContext.GetOwinContext().Authentication;

        /// <summary>
        /// The in-progress order is stored in session under PedidoCardapio; reading gives null when
        /// nothing is stored, and the cast throws if a value of another type was put there.
        /// </summary>
        protected PEDIDOS pedidoSession
        {
            get => (PEDIDOS)Session["PedidoCardapio"];
            set => Session["PedidoCardapio"] = value;
        }

         protected int? mesaSession
        {
            get
            {
                if(Session["MesaCardapio"] == null)
                    return null;

                return (int?)Session["MesaCardapio"];
            }
            set => Session["MesaCardapio"] = value;
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Prefers the first comma-separated entry of X-Forwarded-For, which by convention names
        /// the client before any proxies. Falls back to REMOTE_ADDR when the header is absent or
        /// empty.
        /// </summary>
        protected string GetIPAddress()
        {
            HttpContext context = System.Web.HttpContext.Current;
            string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (!string.IsNullOrEmpty(ipAddress))
            {
                string[] addresses = ipAddress.Split(',');

                if (addresses.Length != 0)
                {
                    return addresses[0];
                }
            }

            return context.Request.ServerVariables["REMOTE_ADDR"];
        }
        #endregion  

        #region Ações para gerais

        /// <summary>
        /// The four helpers differ only in the CSS classes and Font Awesome icon they pass; the
        /// timeout is passed through unchanged, 5000 by default.
        /// </summary>
        public void Success(string message, bool dismissable = false, int timeout = 5000)
        {
            AddAlert("success bg-success-light", "fa fa-check-circle", message, dismissable, timeout);
        }

        public void Information(string message, bool dismissable = false, int timeout = 5000)
        {
            AddAlert("info bg-info-light", "fa fa-info-circle", message, dismissable, timeout);
        }

        public void Warning(string message, bool dismissable = false, int timeout = 5000)
        {
            AddAlert("warning bg-warning-light", "fa fa-exclamation-triangle", message, dismissable, timeout);
        }

        public void Danger(string message, bool dismissable = false, int timeout = 5000)
        {
            AddAlert("danger bg-danger-light", "fa fa-times-circle", message, dismissable, timeout);
        }

        /// <summary>
        /// Appends to the list already in TempData, so several alerts raised in one request pile up
        /// instead of replacing each other; TempData keeps the list until it is read.
        /// </summary>
        private void AddAlert(string alertStyle, string alertIcon, string message, bool dismissable, int timeout)
        {
            var alerts = TempData.ContainsKey("TempDataAlerts")
                ? (List<Alert>)TempData["TempDataAlerts"]
                : new List<Alert>();

            alerts.Add(new Alert
            {
                AlertStyle = alertStyle,
                AlertIcon = alertIcon,
                Message = message,
                Dismissable = dismissable,
                Timeout = timeout,
            });

            TempData["TempDataAlerts"] = alerts;
        }

        public JsonResult GetClientes(string q)
        {
            // Callers without the ComandaMobile role get status 401 and an empty result in the
            // same items/total shape as a normal reply.
            if (User == null || !User.IsInRole("ComandaMobile"))
            {
                Response.StatusCode = 401;
                return Json(new { items = new object[0], total = 0 }, JsonRequestBehavior.AllowGet);
            }
            // ToList runs the database query first, so the projection to id/text pairs happens in
            // memory; "CF" is passed to the lookup as is, and q is the name filter.
            var query = db.CONTATOS.ListarPorTipoAndNome("CF", q).ToList()
                .Select(c => new { id = c.CODIGO, text = c.NomeTelefone }).ToList();

            return Json(new { items = query, total = query.Count }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Ações de Views Parciais

        /// <summary>
        /// Para uso como partial está no Layout, se for mudado o modificar também na View.Partial _Sidebar
        /// </summary>
        [ChildActionOnly, AllowAnonymous, ActionName("_Sidebar")]
        public ActionResult Sidebar()
        {
            // ItensParaRevisar stays null, not zero, when no order is in session.
            var model = new SidebarViewModel
            {
                Categorias = db.ETIQUETAS.ListarCardapioComProdutos("P").ToList(),
                ItensParaRevisar = pedidoSession?.ITENSPEDIDO.Listar().Count()
            };

            return PartialView(model);
        }

        /// <summary>
        /// Para uso como partial está no Layout, 
        /// </summary>
        [AllowAnonymous, ActionName("_ActionBar")]
        public ActionResult ActionBar()
        {
            return PartialView(pedidoSession);
        }

        #endregion

        #region Ações ao Carregar Culture e Destruição

        /// <summary>
        /// Obtem a cultura definida em "AREAS" "REGIAO". Expecializado para o Cardapio Publico
        /// </summary>
        private void DefinirCultura()
        {
            var config = new ConfiguracaoService(null, db);
            var response = config.ObterConfiguracoesRegiao();

            // Cultures change only when the lookup succeeds and an interface culture is set;
            // otherwise the thread keeps its current cultures. Formato drives number, date and
            // currency formatting, while Interface drives resource lookup for the UI.
            if (response.Success && !string.IsNullOrEmpty(response.Model.Interface))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(response.Model.Formato);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(response.Model.Interface);

                // The region comes from the format culture, so the currency symbol matches the
                // number format just applied.
                var regionInfo = new RegionInfo(response.Model.Formato);

                // Records the resolved settings, including the currency decimal separator taken
                // from the culture set above.
                Cookies.Culture = new CookieCulture
                {
                    CultureInterface = response.Model.Interface,
                    CultureFormat = response.Model.Formato,
                    CurrencySymbol = regionInfo.CurrencySymbol,
                    DecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator
                };
            }
        }

        //Carregar Culture durante a Inicialmente da pagina
        protected override IAsyncResult BeginExecuteCore(AsyncCallback callback, object state)
        {
            // Runs before the action is invoked, so model binding, the action and its views all
            // see the configured culture; this costs one configuration query per request.
            DefinirCultura();

            return base.BeginExecuteCore(callback, state);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is disposed only on explicit disposal, not on the finalizer path.
            if (disposing)
                db.Dispose();

            base.Dispose(disposing);
        }

        #endregion
    }

}
