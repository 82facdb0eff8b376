/*
 * Registers the SmartDelivery MVC area with a single route,
 * SmartDelivery/{controller}/{action}/{id}. When parts are left out, the controller defaults to
 * App, the action to Index, and id is optional.
 */
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Areas.SmartDelivery
{
    public class SmartDeliveryAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "SmartDelivery";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "SmartDelivery_default",
                "SmartDelivery/{controller}/{action}/{id}",
                new { controller = "App", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
