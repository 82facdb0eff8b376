/*
 * Registers the Comanda MVC area so that its controllers answer under the Comanda URL prefix.
 */
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Areas.Comanda
{
    public class ComandaAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Comanda";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            // A bare Comanda URL resolves to Home/Index, and id may be left out. The namespace
            // array limits controller lookup to this area's controllers, so controllers with the
            // same name elsewhere do not clash.
            context.MapRoute(
                "Comanda_default",
                "Comanda/{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new [] { "CALVONO.Consumer.Mobile.Areas.Comanda.Controllers" }
            );
        }
    }
}
