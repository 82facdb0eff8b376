// Stand-in for Microsoft.Owin.Host.SystemWeb and Microsoft.Owin.Security.Cookies (not served): runs the
// OwinStartup class once, reads the sign-in cookie into HttpContext.User and writes or deletes it after the
// action from the grants of Microsoft.Owin's AuthenticationManager; a 401 goes to the login path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Web;
using System.Web.Security;
using Microsoft.Owin.Security.Cookies;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    public class OwinHttpModule : IHttpModule
    {
        internal const string EnvironmentKey = "owin.Environment";
        internal static CookieAuthenticationOptions CookieOptions;
        private static readonly object Trava = new object();
        private static bool iniciado;

        public void Init(HttpApplication app)
        {
            lock (Trava)
            {
                if (!iniciado)
                {
                    iniciado = true;
                    // This stub finds startup only through OwinStartupAttribute; the real host
                    // also reads the owin:AppStartup setting and a class named Startup.
                    var startup = AppDomain.CurrentDomain.GetAssemblies()
                        .SelectMany(a => a.GetCustomAttributes(typeof(OwinStartupAttribute), false).Cast<OwinStartupAttribute>())
                        .FirstOrDefault();
                    if (startup != null)
                    {
                        var instancia = Activator.CreateInstance(startup.StartupType);
                        startup.StartupType.GetMethod(string.IsNullOrEmpty(startup.MethodName) ? "Configuration" : startup.MethodName).Invoke(instancia, new object[] { new AppBuilder() });
                    }
                }
            }
            app.AuthenticateRequest += (s, e) => LerCookie(((HttpApplication)s).Context);
            app.PostRequestHandlerExecute += (s, e) => GravarCookie(((HttpApplication)s).Context);
        }

        private static void LerCookie(HttpContext context)
        {
            var cookie = CookieOptions == null ? null : context.Request.Cookies[CookieName];
            if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                return;
            try
            {
                var ticket = FormsAuthentication.Decrypt(cookie.Value);
                if (ticket == null || ticket.Expired)
                    return;
                var linhas = ticket.UserData.Split('\n');
                var cabecalho = linhas[0].Split('\t');
                var claims = linhas.Skip(1).Select(l => l.Split('\t')).Select(p => new Claim(Decodificar(p[0]), Decodificar(p[1])));
                context.User = new ClaimsPrincipal(new ClaimsIdentity(claims, Decodificar(cabecalho[0]), Decodificar(cabecalho[1]), Decodificar(cabecalho[2])));
            }
            catch (Exception)
            {
                // cookie adulterado ou de outra chave: segue anônimo
            }
        }

        private static void GravarCookie(HttpContext context)
        {
            if (CookieOptions == null)
                return;
            var environment = context.Items[EnvironmentKey] as IDictionary<string, object>;
            var authentication = environment == null ? null : new OwinContext(environment).Authentication;
            var grant = authentication?.AuthenticationResponseGrant;
            var identity = grant?.Principal.Identities.FirstOrDefault(i => i.AuthenticationType == CookieOptions.AuthenticationType);
            if (identity != null)
            {
                var dados = new StringBuilder(string.Join("\t", Codificar(identity.AuthenticationType), Codificar(identity.NameClaimType), Codificar(identity.RoleClaimType)));
                foreach (var claim in identity.Claims)
                    dados.Append('\n').Append(Codificar(claim.Type)).Append('\t').Append(Codificar(claim.Value));
                var persistente = grant.Properties?.IsPersistent ?? false;
                // This stub keeps the claims in a FormsAuthentication ticket; the real cookie
                // middleware protects a serialized AuthenticationTicket instead.
                var ticket = new FormsAuthenticationTicket(1, identity.Name ?? "", DateTime.Now, DateTime.Now.Add(CookieOptions.ExpireTimeSpan), persistente, dados.ToString());
                // Secure is never set here, whereas the real middleware by default marks the
                // cookie Secure on HTTPS requests.
                var cookie = new HttpCookie(CookieName, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true, Path = "/" };
                if (persistente)
                    cookie.Expires = ticket.Expiration;
                context.Response.Cookies.Set(cookie);
            }
            else if (authentication?.AuthenticationResponseRevoke != null)
            {
                context.Response.Cookies.Set(new HttpCookie(CookieName, "") { Expires = DateTime.Now.AddYears(-1), HttpOnly = true, Path = "/" });
            }
            else if (context.Response.StatusCode == 401 && CookieOptions.LoginPath.HasValue && authentication?.AuthenticationResponseChallenge == null)
            {
                context.Response.Redirect(CookieOptions.LoginPath.Value + "?ReturnUrl=" + HttpUtility.UrlEncode(context.Request.RawUrl), false);
            }
        }

        private static string CookieName => CookieOptions.CookieName ?? ".AspNet." + CookieOptions.AuthenticationType;

        private static string Codificar(string valor) => Convert.ToBase64String(Encoding.UTF8.GetBytes(valor ?? ""));

        private static string Decodificar(string valor) => Encoding.UTF8.GetString(Convert.FromBase64String(valor));

        public void Dispose()
        {
        }

        private class AppBuilder : IAppBuilder
        {
            public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        }
    }
}
