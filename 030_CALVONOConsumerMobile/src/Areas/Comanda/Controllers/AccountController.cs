using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using CALVONO.Consumer.Mobile.App_Code;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using Microsoft.Owin.Security;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Controllers
{
    /// <summary>
    /// Login da equipe (Comanda, Monitor de preparo, SmartDelivery); o LoginController da raiz manda para cá.
    /// </summary>
    [AllowAnonymous]
    public class AccountController : Controller
    {
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Login(LoginViewModel model, string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            if (!ModelState.IsValid)
                return View(model);

            var resp = AppFacade.CriarServiceFactory().CriarAcessoService().Autenticar(model.Login, model.Password);
            if (!resp.Success || !resp.Model.Autenticado)
            {
                ModelState.AddModelError("", resp.Model?.Mensagem ?? resp.Message);
                return View(model);
            }

            var acesso = resp.Model.Acesso;
            var identity = new ClaimsIdentity(new[] {
                new Claim(ClaimTypes.Name, model.Login),
                new Claim(ClaimTypes.GivenName, acesso.NomeContatoLogado ?? ""),
                new Claim(AppUserComanda.ClaimCodigoContato, acesso.CodigoContatoLogado.ToString()),
                new Claim(AppUserComanda.ClaimCodigoUsuario, acesso.CodigoUsuario.ToString()),
                new Claim(ClaimTypes.Role, "ComandaMobile"),
                new Claim(ClaimTypes.Role, "MonitorPreparo"),
                new Claim(ClaimTypes.Role, "SmartDelivery")
            }, "ApplicationCookie", ClaimTypes.Name, ClaimTypes.Role);
            HttpContext.GetOwinContext().Authentication.SignIn(new AuthenticationProperties { IsPersistent = model.RememberMe }, identity);

            if (Url.IsLocalUrl(returnUrl))
                return Redirect(returnUrl);
            return RedirectToAction("Index", "Home");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult LogOff()
        {
            HttpContext.GetOwinContext().Authentication.SignOut();
            return RedirectToAction("Login");
        }
    }
}
