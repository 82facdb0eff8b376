// Stand-in for Microsoft.Owin.Host.SystemWeb (not served): the OWIN context of the current request.
using System.Collections.Generic;
using Microsoft.Owin;
using Microsoft.Owin.Host.SystemWeb;

namespace System.Web
{
    public static class HttpContextBaseExtensions
    {
        public static IOwinContext GetOwinContext(this HttpContextBase context)
        {
            var environment = context.Items[OwinHttpModule.EnvironmentKey] as IDictionary<string, object>;
            // This stub creates a missing environment; the real extension throws.
            if (environment == null)
                context.Items[OwinHttpModule.EnvironmentKey] = environment = new Dictionary<string, object>();
            var owin = new OwinContext(environment);
            owin.Request.User = context.User;
            return owin;
        }
    }
}
