using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;

namespace Consumer.Providers.Application.Jwt
{
    /// <summary>
    /// Leitura de um token JWT sem validar a assinatura (quem assina é o servidor de autenticação).
    /// </summary>
    public static class JwtExtensions
    {
        public static JwtSecurityToken GetJwtToken(this string token)
        {
            return new JwtSecurityTokenHandler().ReadJwtToken(token);
        }

        public static string GetJwtTokenClaimValue(this string token, string claimType)
        {
            return token.GetJwtToken().Claims.FirstOrDefault(c => c.Type == claimType)?.Value;
        }

        /// <summary>
        /// Um texto que não é um JWT conta como expirado.
        /// </summary>
        public static bool IsExpired(this string token)
        {
            try
            {
                return token.GetJwtToken().ValidTo <= DateTime.UtcNow;
            }
            catch (ArgumentException)
            {
                return true;
            }
        }
    }
}
