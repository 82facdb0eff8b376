/*
 * Drives the web app over HTTP while the desktop agent runs as a separate mono process on the same
 * database. It checks that a table order is paid, and a menu order is sent, only after a pass of
 * the agent. Each test sends pages and forms through WebAppFixture helpers and reads the database
 * through the fixture's queries. Between steps it calls Desktop("agente"). The fixture is shared
 * by every test in the WebApp collection, so any setting a test changes is put back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

using static Consumer.Tests.Mobile.WebAppFixture;

namespace Consumer.Tests.Mobile
{
    /// <summary>
    /// Os pedidos do web app com a passada do agente do desktop ao lado: o stand-in stubs/ConsumerDesktop, no seu
    /// processo, sobre o mesmo banco (o arquivo de conexão que o start do web app grava).
    /// </summary>
    [Collection("WebApp")]
    public class AgenteDesktopTests
    {
        /// <summary>
        /// Gives the connection string and the product and detail codes that the fixture seeded.
        /// </summary>
        private readonly WebAppFixture db;

        public AgenteDesktopTests(WebAppFixture fixture)
        {
            db = fixture;
        }

        /// <summary>Um comando do desktop: o que ele imprimiu (falha se não terminou com 0).</summary>
        private string Desktop(params string[] args)
        {
            // Runs ConsumerDesktop.exe from the test output folder under mono. The arguments are
            // joined by spaces without quoting.
            var info = new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConsumerDesktop.exe")}\" {string.Join(" ", args)}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // The password is taken from the fixture's connection string and passed in
            // ISC_PASSWORD, the Firebird client's password variable.
            info.EnvironmentVariables["ISC_PASSWORD"] = new FbConnectionStringBuilder(db.Conexao).Password;
            using (var processo = Process.Start(info))
            {
                // All output is read before WaitForExit, so a full output pipe cannot hold the
                // child process.
                var saida = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
                // A non-zero exit fails the test, with the printed output as the message.
                Assert.True(processo.ExitCode == 0, saida);
                return saida;
            }
        }

        [Fact]
        public async Task PedidoDaComandaSoEhPagoDepoisDaPassadaDoAgente()
        {
            // Equipe returns a client with the waiter logged in.
            var web = await WebAppFixture.Equipe();
            await web.GetAsync("/Comanda/Pedido/Create?numero=19");
            await web.PostAsync("/Comanda/Pedido/AddOrDel", Form("qtde", "1", "codigoProduto", db.CodigoProduto.ToString()));
            await web.PostAsync("/Comanda/Pedido/Review", Form("Pedido.Numero", "19", "Pedido.QuantidadePessoas", "1", "Pedido.TipoEnum", "Mesa"));
            // Inserir serves here as a query: it returns the code of the open, undeleted order on
            // table 19.
            var pedido = db.Inserir("select CODIGO from PEDIDOS where NUMERO = 19 and DATAFECHAMENTO is null and DATADELETE is null");
            var pagamento = Form("CodigoPedido", pedido.ToString(), "CodigoFormaPagto", "1", "ValorRecebido", "10");

            // Before any pass of the agent, the payment is not recorded: no PAGAMENTOS row exists.
            await web.PostAsync("/Comanda/Pagamento/AddPagamento", pagamento);
            Assert.Equal(0, db.Inserir("select count(*) from PAGAMENTOS where CODIGOPEDIDO = @p0", pedido));

            // The agent prints a "Pedido <code>" line for the order it handles, and afterwards the
            // order's TAG is "M-P".
            Assert.Contains($"Pedido {pedido}{Environment.NewLine}", Desktop("agente"));
            Assert.Equal("M-P", db.Ler("select TAG from PEDIDOS where CODIGO = @p0", pedido));

            // The same form, sent again, is now accepted. It redirects to Home/Pagamento and
            // stores a value of 10, the price of the one item.
            var pago = await web.PostAsync("/Comanda/Pagamento/AddPagamento", pagamento);
            Assert.Contains("/Comanda/Home/Pagamento", pago.Headers.Location.OriginalString, StringComparison.OrdinalIgnoreCase);
            Assert.Equal(10m, Convert.ToDecimal(db.Ler("select VALOR from PAGAMENTOS where CODIGOPEDIDO = @p0", pedido)));
            // Finalizar closes the order by setting DATAFECHAMENTO.
            await web.PostAsync("/Comanda/Home/Finalizar", Form("CodigoPedido", pedido.ToString()));
            Assert.NotNull(db.Ler("select DATAFECHAMENTO from PEDIDOS where CODIGO = @p0", pedido));
        }

        // Com a senha do cardápio pedida (o padrão), o pedido só é enviado com a senha que a passada do agente deu;
        // a passada seguinte calcula o total dos itens enviados, e a avaliação fica no PEDIDOCARDAPIO.
        [Fact]
        public async Task PedidoDoCardapioRecebeASenhaDoAgenteEhEnviadoEAvaliado()
        {
            // Turns on the menu password. The finally block puts back the false value that the
            // fixture set.
            db.Executar("update CONFIGURACAO set VALOR = 'true' where PARAMETRO = 'CardapioDigitalSolicitarSenha'");
            try
            {
                var web = WebAppFixture.Navegador();
                // The customer login for table 20 opens the order that the query below finds.
                await web.GetAsync("/Cardapio/Login/Mesa/20");
                await WebAppFixture.EnviarFormulario(web, "/Cardapio/Login", "/Cardapio/Login/Opcional",
                    new Dictionary<string, string> { ["Nome"] = "Caio Senha", ["Telefone"] = "51999990002" });
                var pedido = db.Inserir("select CODIGO from PEDIDOS where NUMERO = 20 and DATAFECHAMENTO is null and DATADELETE is null");
                await web.PostAsync("/Cardapio/Produto/Add/" + db.CodigoDetalhe, Form("CodigoProdutoDetalhe", db.CodigoDetalhe.ToString(), "Quantidade", "1"));

                // Review with an empty password redirects with senhaInvalida in the location.
                var semSenha = await WebAppFixture.EnviarFormulario(web, "/Cardapio/Pedido/Review", "/Cardapio/Pedido/Review", new Dictionary<string, string> { ["SenhaValidacao"] = "" });
                Assert.Contains("senhaInvalida", semSenha.Headers.Location.OriginalString, StringComparison.OrdinalIgnoreCase);

                // This pass writes the order's password to PEDIDOCARDAPIO and prints it as
                // "Senha": "<password>".
                var saida = Desktop("agente");
                var senha = (string)db.Ler("select SENHA from PEDIDOCARDAPIO where CODIGOPEDIDO = @p0", pedido);
                Assert.Contains($"\"Senha\": \"{senha}\"", saida);

                // With that password, Review redirects to /Cardapio; a trailing slash is ignored
                // in the comparison.
                var envio = await WebAppFixture.EnviarFormulario(web, "/Cardapio/Pedido/Review", "/Cardapio/Pedido/Review", new Dictionary<string, string> { ["SenhaValidacao"] = senha });
                Assert.Equal("/Cardapio", envio.Headers.Location.OriginalString.TrimEnd('/'), StringComparer.OrdinalIgnoreCase);
                // The next pass sets VALORTOTAL: one item at 10 gives 10.
                Desktop("agente");
                Assert.Equal(10m, Convert.ToDecimal(db.Ler("select VALORTOTAL from PEDIDOS where CODIGO = @p0", pedido)));

                // The rating page shows a NOTA field. Posting 5 redirects to a thanks page and
                // stores NOTA 5.
                Assert.Contains("NOTA", await web.GetStringAsync("/Cardapio/Home/Avaliar"));
                var avaliacao = await web.PostAsync("/Cardapio/Home/Avaliar", Form("NOTA", "5", "COMENTARIO", "Tudo certo"));
                Assert.Contains("Obrigado", avaliacao.Headers.Location.OriginalString);
                Assert.Equal(5, db.Inserir("select NOTA from PEDIDOCARDAPIO where CODIGOPEDIDO = @p0", pedido));
            }
            finally
            {
                db.Executar("update CONFIGURACAO set VALOR = 'false' where PARAMETRO = 'CardapioDigitalSolicitarSenha'");
            }
        }
    }
}
