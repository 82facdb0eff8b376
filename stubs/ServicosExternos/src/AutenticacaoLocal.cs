// Stand-in for the sign-in API (AuthApiConfig, /api/v1/auth/token and /api/v1/auth/refresh) on 127.0.0.1: a plain
// stand-in that lets the code run. Any user with a password gets an access token (a JWT of one hour, unsigned) and a
// refresh token (seven days); a refresh token it issued gives a new pair, once.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServicosExternos
{
    public class AutenticacaoLocal : ServicoLocal
    {
        private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();

        public AutenticacaoLocal(int porta) : base(porta) { }

        private static string Base64Url(string texto) => Convert.ToBase64String(Encoding.UTF8.GetBytes(texto)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static string Jwt(string usuario, TimeSpan duracao)
        {
            var agora = DateTimeOffset.UtcNow;
            var carga = JsonConvert.SerializeObject(new { sub = usuario, jti = Guid.NewGuid().ToString("N"), iat = agora.ToUnixTimeSeconds(), exp = agora.Add(duracao).ToUnixTimeSeconds() });
            return Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(carga) + ".";
        }

        /// <summary>
        /// Se o cabeçalho Authorization traz um token de acesso desta autenticação ainda válido (o JWT e o seu exp):
        /// os serviços da empresa (gateway, hub de pedidos, cardápio online) o aceitam.
        /// </summary>
        public static bool TokenValido(string autorizacao)
        {
            var partes = (autorizacao ?? "").StartsWith("Bearer ") ? autorizacao.Substring(7).Split('.') : new string[0];
            if (partes.Length != 3)
                return false;
            try
            {
                var carga = partes[1].Replace('-', '+').Replace('_', '/');
                carga = carga.PadRight(carga.Length + (4 - carga.Length % 4) % 4, '=');
                var exp = (long?)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(carga)))["exp"];
                return exp > DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            catch (Exception)
            {
                return false;
            }
        }

        private Resposta Tokens(string usuario)
        {
            var refresh = Jwt(usuario, TimeSpan.FromDays(7));
            _refreshTokens[refresh] = usuario;
            return new Resposta(200, JsonConvert.SerializeObject(new { accessToken = Jwt(usuario, TimeSpan.FromHours(1)), refreshToken = refresh }));
        }

        protected override Resposta Responder(HttpListenerRequest pedido, string corpo)
        {
            var caminho = pedido.Url.AbsolutePath.Trim('/');
            if (pedido.HttpMethod != "POST" || (caminho != "api/v1/auth/token" && caminho != "api/v1/auth/refresh"))
                return new Resposta(404, "{\"message\":\"Recurso não encontrado\"}");

            var dados = JObject.Parse(string.IsNullOrEmpty(corpo) ? "{}" : corpo);
            if (caminho == "api/v1/auth/token")
            {
                var usuario = (string)dados["user"];
                return string.IsNullOrEmpty(usuario) || string.IsNullOrEmpty((string)dados["password"])
                    ? new Resposta(401, "{\"message\":\"Usuário ou senha inválidos\"}")
                    : Tokens(usuario);
            }

            var refreshToken = (string)dados["refreshToken"] ?? "";
            if (!_refreshTokens.TryGetValue(refreshToken, out var dono))
                return new Resposta(401, "{\"message\":\"Refresh token inválido\"}");
            _refreshTokens.Remove(refreshToken);
            return Tokens(dono);
        }
    }
}
