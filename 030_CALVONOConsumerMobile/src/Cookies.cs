using System;
using System.Web;
using CALVONO.Consumer.Mobile.Helpers;
using Newtonsoft.Json;

namespace CALVONO.Consumer.Mobile
{
    /// <summary>
    /// Cookies do navegador lidos e gravados na requisição corrente.
    /// </summary>
    public static class Cookies
    {
        public static CookieCulture Culture
        {
            get
            {
                var valor = Ler(nameof(Culture));
                return valor == null ? null : JsonConvert.DeserializeObject<CookieCulture>(valor);
            }
            set => Gravar(nameof(Culture), JsonConvert.SerializeObject(value));
        }

        public static DateTime? DesativacaoAvisoEntregaMonitor
        {
            get
            {
                var valor = Ler(nameof(DesativacaoAvisoEntregaMonitor));
                return valor == null ? null : new DateTime(Convert.ToInt64(valor));
            }
            set => Gravar(nameof(DesativacaoAvisoEntregaMonitor), value?.Ticks.ToString());
        }

        private static string Ler(string nome)
        {
            var cookie = HttpContext.Current.Request.Cookies[nome];
            return string.IsNullOrEmpty(cookie?.Value) ? null : HttpUtility.UrlDecode(cookie.Value);
        }

        private static void Gravar(string nome, string valor)
        {
            HttpContext.Current.Response.Cookies.Set(new HttpCookie(nome, HttpUtility.UrlEncode(valor ?? "")) { Expires = DateTime.Now.AddYears(1) });
        }
    }
}
