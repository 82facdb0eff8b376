using System;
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

        // O LoginController da raiz despacha quem chega sem login: telas da equipe ao login da Comanda, as do cliente ao do Cardápio.
        [Fact]
        public async Task TelaSemLoginVaiAoLoginDaEquipeOuDoCliente()
        {
            async Task<string> Login(string tela) => (await Cliente.GetAsync((await Cliente.GetAsync(tela)).Headers.Location)).Headers.Location.OriginalString;

            Assert.Equal("/Comanda/Account/Login?returnUrl=%2FSmartDelivery%2FTemplateModelo%2FRota", await Login("/SmartDelivery/TemplateModelo/Rota"), StringComparer.OrdinalIgnoreCase);
            Assert.Equal("/Cardapio/Login?returnUrl=%2FCardapio%2FPedido%2FReview", await Login("/Cardapio/Pedido/Review"), StringComparer.OrdinalIgnoreCase);
        }
    }
}
