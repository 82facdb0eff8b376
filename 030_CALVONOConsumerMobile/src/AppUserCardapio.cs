using System;
using System.Security.Claims;

namespace CALVONO.Consumer.Mobile
{
    /// <summary>
    /// Cliente do cardápio digital: o login do cardápio grava o código do pedido em Name ("0" para ReadOnly).
    /// </summary>
    public class AppUserCardapio
    {
        private readonly ClaimsPrincipal principal;

        public AppUserCardapio(ClaimsPrincipal principal)
        {
            this.principal = principal;
        }

        public int CodigoPedido => Convert.ToInt32(principal?.Identity?.Name);
    }
}
