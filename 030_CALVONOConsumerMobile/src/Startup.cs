using Microsoft.Owin;
using Microsoft.Owin.Security.Cookies;
using Owin;

[assembly: OwinStartup(typeof(CALVONO.Consumer.Mobile.Startup))]

namespace CALVONO.Consumer.Mobile
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            // O LoginController da raiz despacha para o login da Comanda ou do Cardápio pelo ReturnUrl.
            app.UseCookieAuthentication(new CookieAuthenticationOptions
            {
                AuthenticationType = "ApplicationCookie",
                LoginPath = new PathString("/Login")
            });
        }
    }
}
