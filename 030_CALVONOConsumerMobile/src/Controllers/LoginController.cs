/*
 * Routes logins. If the CONFIG table cannot be queried, the user is sent to setup. A returnUrl
 * containing "comanda" or "smartdelivery", in any letter case, goes to the Comanda account login;
 * anything else goes to the Cardapio login.
 */
using System;
using System.Linq;
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Controllers
{
    public class LoginController : BaseController
    {
        public ActionResult Index(string returnUrl = null)
        {
            try { var any = db.CONFIG.Any(); }
            catch { return RedirectToAction("Config", "Home"); }

            if (returnUrl != null) 
            {
                string action = returnUrl.ToLower();

                if (action.Contains("comanda") || action.Contains("smartdelivery"))
                {
                    return RedirectToAction("Login", "Account", new { Area = "Comanda", returnUrl = returnUrl });
                }
            }
               
            return RedirectToAction("Index", "Login", new { Area = "Cardapio", returnUrl = returnUrl });
        }
    }
}
