using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Consumer.Tests.Mobile
{
    /// <summary>
    /// Pedidos HTTP ao web app iniciado por tests/run (030_CALVONOConsumerMobile/start); CONSUMER_WEB_URL o localiza.
    /// </summary>
    public class WebAppTests
    {
        private static readonly HttpClient Cliente = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false })
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("CONSUMER_WEB_URL") ?? "http://127.0.0.1:8080")
        };

        [Fact]
        public async Task TelaDaEquipeSemLoginVaiParaODespachanteDeLogin()
        {
            var resposta = await Cliente.GetAsync("/SmartDelivery/TemplateModelo/Rota");

            Assert.Equal(HttpStatusCode.Found, resposta.StatusCode);
            Assert.Equal("/Login?ReturnUrl=%2fSmartDelivery%2fTemplateModelo%2fRota", resposta.Headers.Location.OriginalString, StringComparer.OrdinalIgnoreCase);
        }
    }
}
