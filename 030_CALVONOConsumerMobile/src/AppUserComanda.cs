using System;
using System.Security.Claims;

namespace CALVONO.Consumer.Mobile
{
    /// <summary>
    /// Usuário da equipe (Comanda, Monitor, SmartDelivery) lido das claims gravadas no login da Comanda:
    /// Name é o login do usuário.
    /// </summary>
    public class AppUserComanda
    {
        public const string ClaimCodigoContato = "CodigoContato";
        public const string ClaimCodigoUsuario = "CodigoUsuario";

        private readonly ClaimsPrincipal principal;

        public AppUserComanda(ClaimsPrincipal principal)
        {
            this.principal = principal;
        }

        public int CodigoContato => Convert.ToInt32(principal?.FindFirst(ClaimCodigoContato)?.Value);

        public int CodigoUsuario => Convert.ToInt32(principal?.FindFirst(ClaimCodigoUsuario)?.Value);

        public string Nome => principal?.FindFirst(ClaimTypes.GivenName)?.Value;

        public string CodigoUsuarioAndLogin => CodigoUsuario + " - " + principal?.Identity?.Name;
    }
}
