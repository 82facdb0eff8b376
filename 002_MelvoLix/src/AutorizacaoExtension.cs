using System;
using System.Text;

namespace MelvoLix
{
    public static class AutorizacaoExtension
    {
        /// <summary>
        /// Builds the Basic token as Base64 of UTF-8 "usuario:senha"; a colon inside the user name
        /// would make the split on the server side ambiguous.
        /// </summary>
        public static string ObterAutorizacao(string usuario, string senha)
        {

            /*
             * Monta o token de autorizacao para usar no header das requisicoes da API
             * (Authorization: Basic xxxxxxx...) */

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(usuario + ":" + senha));
        }

        /// <summary>
        /// Same token built from a stored credential.
        /// </summary>
        public static string ObterAutorizacao(this Credencial elto)
        {
            return ObterAutorizacao(elto.Usuario, elto.Senha);
        }

        public static string ObterAutorizacao(this ParametroServicoTecnoSpeed elto)
        {
            return ObterAutorizacao(elto.Usuario, elto.Senha);
        }
    }
}
