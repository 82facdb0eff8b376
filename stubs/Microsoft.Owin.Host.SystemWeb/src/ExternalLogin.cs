// Stand-in for Microsoft.AspNet.Identity.Owin (not served): external sign-in is an outside service; this
// stand-in finds no external login.
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity.Owin;

namespace Microsoft.AspNet.Identity.Owin
{
    public class ExternalLoginInfo
    {
        public ClaimsIdentity ExternalIdentity { get; set; }
        public string Email { get; set; }
    }
}

namespace Microsoft.Owin.Security
{
    public static class AuthenticationManagerExtensions
    {
        public static Task<ExternalLoginInfo> GetExternalLoginInfoAsync(this IAuthenticationManager manager)
        {
            return Task.FromResult<ExternalLoginInfo>(null);
        }
    }
}
