/*
 * Gives SmartDelivery users eight actions, each rendering the view named after the action with no
 * model. Adding a page therefore means adding a method and a matching view.
 */
using System.Web;
using System.Web.Mvc;
using CALVONO.Common;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery.Controllers
{
    [Authorize(Roles = "SmartDelivery")]
    public class TemplateModeloController : Controller
    {
        public ActionResult Login()
        {
            // this.View() and View() make the same call, and no data is passed to the view.
            return this.View();
        }
        public ActionResult Lablayout()
        {
            return this.View();
        }
        public ActionResult Produzindo()
        {
            return this.View();
        }
        public ActionResult Produzir()
        {
            return View();
        }
        public ActionResult Rota()
        {
            return View();
        }
        public ActionResult Slidedemo()
        {
            return View();
        }
        public ActionResult Temp()
        {
            return View();
        }
        public ActionResult Template()
        {
            return View();
        }
    }
}
