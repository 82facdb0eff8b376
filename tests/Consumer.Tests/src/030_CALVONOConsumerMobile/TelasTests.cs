/*
 * Drives the started web app over HTTP, one flow per group of screens: Comanda, the Cardapio menu,
 * the kitchen monitor, SmartPos, SmartDelivery and the Home setup pages. Each test reads the HTML
 * or JSON returned, then checks the rows written through WebAppFixture's Inserir, Ler and Executar
 * helpers, together with the product, combo, kitchen, order and waiter contact the fixture seeds.
 * Comanda, monitor and SmartDelivery flows use the client from WebAppFixture.Equipe, the others
 * WebAppFixture.Navegador; Cardapio tests open a table's login page and sign a customer in before
 * adding items. PizzaDeDoisSabores and PedidoDeDezComPixOnline build the pizza and Pix setups
 * several tests share. Many assertions match markup or JSON text, so view changes can break them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Consumer.Tests.Suporte;
using ServicosExternos;
using Xunit;

using static Consumer.Tests.Mobile.WebAppFixture;

namespace Consumer.Tests.Mobile
{
    /// <summary>
    /// Um fluxo por grupo de telas, por HTTP ao web app iniciado, conferindo a resposta e as linhas gravadas.
    /// </summary>
    [Collection("WebApp")]
    public class TelasTests
    {
        /// <summary>
        /// Shared fixture: the database helpers plus the codes of the rows it seeded, read by every
        /// test.
        /// </summary>
        private readonly WebAppFixture db;

        public TelasTests(WebAppFixture fixture)
        {
            db = fixture;
        }

        /// <summary>
        /// Opens table 11, adds a product and a combo, sends the order, and checks the stored
        /// items, the total, the details page and the kitchen monitor.
        /// </summary>
        [Fact]
        public async Task ComandaAbreMesaLancaItemEEnviaPedido()
        {
            var web = await WebAppFixture.Equipe();

            // The table list must show table 11 before an order is opened for it.
            Assert.Contains(">11<", await web.GetStringAsync("/Comanda/Home/ListarMesasComandas"));
            Assert.Equal(HttpStatusCode.OK, (await web.GetAsync("/Comanda/Pedido/Create?numero=11")).StatusCode);
            // Adds one unit of the fixture product; the JSON reply reports the changed item, and a
            // null there means nothing was added.
            var item = await (await web.PostAsync("/Comanda/Pedido/AddOrDel", Form("qtde", "1", "codigoProduto", db.CodigoProduto.ToString()))).Content.ReadAsStringAsync();
            Assert.DoesNotContain("\"itemAlterado\":null", item);
            await web.GetAsync("/Comanda/Pedido/AddCombo/" + db.CodigoCombo); // uma opção por grupo: o combo entra direto
            // Review with the order number, people count and type Mesa sends the order held in the
            // session to the database.
            var envio = await web.PostAsync("/Comanda/Pedido/Review", Form("Pedido.Numero", "11", "Pedido.QuantidadePessoas", "1", "Pedido.TipoEnum", "Mesa"));

            // A successful send redirects back to the Comanda home; the trailing slash and letter
            // case are ignored.
            Assert.Equal("/Comanda", envio.Headers.Location.OriginalString.TrimEnd('/'), StringComparer.OrdinalIgnoreCase);
            // The open, undeleted order for table 11 that the send created.
            var pedido = db.Inserir("select CODIGO from PEDIDOS where NUMERO = 11 and DATAFECHAMENTO is null and DATADELETE is null");
            // Only top-level lines (CODIGOPAI null) are summed, so child lines such as combo
            // options do not add to the quantity of 1.
            Assert.Equal(1m, Convert.ToDecimal(db.Ler("select sum(QUANTIDADE) from ITENSPEDIDO where CODIGOPEDIDO = @p0 and CODIGOPRODUTODETALHE = @p1 and CODIGOPAI is null and DATADELETE is null", pedido, db.CodigoDetalhe)));
            // The asserted item total covers both the product line and the combo.
            Assert.Equal(16m, Convert.ToDecimal(db.Ler("select VALORTOTALITENS from PEDIDOS where CODIGO = @p0", pedido)));
            var detalhes = await web.GetStringAsync("/Comanda/Home/Details?numero=11");
            Assert.Contains(WebAppFixture.Produto, detalhes);
            Assert.Contains("Combo Teste", detalhes);
            // The newest item row of the order, the last one the send wrote.
            var lancado = db.Inserir("select max(CODIGO) from ITENSPEDIDO where CODIGOPEDIDO = @p0", pedido);
            // Sent items must appear on the kitchen's production list; the doubled brace in the
            // interpolated string is one literal brace.
            Assert.Contains($"codigoItemPedido: {lancado} }}", await web.GetStringAsync("/Comanda/Monitor/Produzir/" + db.CodigoCozinha));
        }

        // AddProdutoTamanho: a pizza inteira entra pelo preço do sabor no tamanho; a de dois sabores é o pai
        // (tipo 6, quantidade 0) com as metades (tipo 7); o total do pedido soma cada linha uma vez.
        [Fact]
        public async Task ComandaLancaPizzaInteiraEDeDoisSabores()
        {
            // Two flavors, at 40 and 50, on a size of up to two parts.
            var (tamanho, calabresa, mussarela) = PizzaDeDoisSabores("Calabresa", "Mussarela");
            // Marks the products behind both flavors as PERSONALIZAVEL before they are added
            // through the size screen.
            db.Executar("update PRODUTOS set PERSONALIZAVEL = true where CODIGO in (select CODIGOPRODUTO from PRODUTODETALHE where CODIGO in (@p0, @p1))", calabresa, mussarela);
            // AddProdutoTamanho is posted under the product code, looked up from the first
            // flavor's detail.
            var produto = db.Inserir("select CODIGOPRODUTO from PRODUTODETALHE where CODIGO = @p0", calabresa).ToString();
            var web = await WebAppFixture.Equipe();

            await web.GetAsync("/Comanda/Pedido/Create?numero=16");
            // No SelectedPartes: a whole pizza of the first flavor.
            await web.PostAsync("/Comanda/Pedido/AddProdutoTamanho/" + produto, Form("CodigoProduto", produto, "Tamanho", tamanho.ToString(), "Quantidade", "1"));
            // SelectedPartes adds the second flavor, giving a two-flavor pizza.
            await web.PostAsync("/Comanda/Pedido/AddProdutoTamanho/" + produto, Form("CodigoProduto", produto, "Tamanho", tamanho.ToString(), "SelectedPartes", mussarela.ToString(), "Quantidade", "1"));
            await web.PostAsync("/Comanda/Pedido/Review", Form("Pedido.Numero", "16", "Pedido.QuantidadePessoas", "1", "Pedido.TipoEnum", "Mesa"));

            var pedido = db.Inserir("select CODIGO from PEDIDOS where NUMERO = 16 and DATAFECHAMENTO is null and DATADELETE is null");
            // The whole pizza is a plain top-level line (type 1) at the first flavor's 40.
            Assert.Equal(40m, Convert.ToDecimal(db.Ler("select VALORTOTAL from ITENSPEDIDO where CODIGOPEDIDO = @p0 and CODIGOPAI is null and CODIGOITEMPEDIDOTIPO = 1", pedido)));
            // The type 7 halves under a type 6 parent with quantity 0 sum to 45, the mean of 40
            // and 50.
            Assert.Equal(45m, Convert.ToDecimal(db.Ler("select sum(f.QUANTIDADE * f.VALORUNITARIO) from ITENSPEDIDO f join ITENSPEDIDO p on p.CODIGO = f.CODIGOPAI where p.CODIGOPEDIDO = @p0 and p.CODIGOITEMPEDIDOTIPO = 6 and p.QUANTIDADE = 0 and f.CODIGOITEMPEDIDOTIPO = 7", pedido)));
            // 85 is 40 for the whole pizza plus 45 for the two-flavor one, each line counted once.
            Assert.Equal(85m, Convert.ToDecimal(db.Ler("select VALORTOTALITENS from PEDIDOS where CODIGO = @p0", pedido)));
        }

        // Detalhes da mesa: "Pedir conta" (Pedir = S) marca CONTASOLICITADA e "Reabrir" (Pedir = N) desmarca.
        [Fact]
        public async Task ComandaPedirContaMarcaContaSolicitadaEReabrirDesmarca()
        {
            // An open order for table 15 with CONTASOLICITADA 'N' is written straight to the
            // database, so no screen flow is needed to reach its details page.
            var pedido = db.Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, VALORTOTALITENS, VALORTOTAL) values (@p0, 15, 0, 'D', 'N', 'N', 1, 1, 0, 0) returning CODIGO", DateTime.Now);
            var web = await WebAppFixture.Equipe();
            // Loads the table's details page each time, takes the href of the link whose text
            // matches, decodes HTML entities such as &amp; in it, and follows it; reloading means
            // the second link reflects the first action.
            async Task Seguir(string texto) => await web.GetAsync(WebUtility.HtmlDecode(Regex.Match(await web.GetStringAsync("/Comanda/Home/Details?numero=15"), "href=\"([^\"]+)\">" + texto + "<").Groups[1].Value));

            await Seguir("Pedir conta");
            Assert.Equal("S", db.Ler("select CONTASOLICITADA from PEDIDOS where CODIGO = @p0", pedido));
            await Seguir("Reabrir");
            Assert.Equal("N", db.Ler("select CONTASOLICITADA from PEDIDOS where CODIGO = @p0", pedido));
        }

        /// <summary>
        /// Payment screens for the fixture's open table: a zero cash payment is refused with no
        /// row, and a payment of 4 is stored against a cash register.
        /// </summary>
        [Fact]
        public async Task PagamentoEmDinheiroGravaNoCaixaDoGarcomEValorZeroEhRecusado()
        {
            var web = await WebAppFixture.Equipe();
            // The details page of the open table must offer the PagarConta action.
            Assert.Contains("/Comanda/Home/PagarConta", await web.GetStringAsync("/Comanda/Home/Details?numero=" + WebAppFixture.MesaAberta));
            Assert.Contains("id=\"restante\"", await web.GetStringAsync("/Comanda/Home/Pagamento?CodigoPedido=" + db.CodigoPedido));
            // The add-payment form for payment form 3 must list the expected option.
            Assert.Contains(">VISA<", await web.GetStringAsync("/Comanda/Pagamento/AddPagamento?formaPagamento=3&codigoPedido=" + db.CodigoPedido));

            // A value of 0 comes back as a 200 page instead of a redirect, and writes nothing.
            var recusado = await web.PostAsync("/Comanda/Pagamento/AddPagamento", Form("CodigoPedido", db.CodigoPedido.ToString(), "CodigoFormaPagto", "1", "ValorRecebido", "0"));
            Assert.Equal(HttpStatusCode.OK, recusado.StatusCode);
            Assert.Equal(0, db.Inserir("select count(*) from PAGAMENTOS where CODIGOPEDIDO = @p0", db.CodigoPedido));

            // A valid payment redirects back to the payment screen.
            var pago = await web.PostAsync("/Comanda/Pagamento/AddPagamento", Form("CodigoPedido", db.CodigoPedido.ToString(), "CodigoFormaPagto", "1", "ValorRecebido", "4"));
            Assert.Contains("/Comanda/Home/Pagamento", pago.Headers.Location.OriginalString, StringComparison.OrdinalIgnoreCase);
            // The row is tagged 'Mobile' in OBSERVACAO and must carry a cash register code.
            Assert.Equal(4m, Convert.ToDecimal(db.Ler("select VALOR from PAGAMENTOS where CODIGOPEDIDO = @p0 and CODIGOFORMAPAGAMENTO = 1 and OBSERVACAO = 'Mobile' and CODIGOCAIXA is not null", db.CodigoPedido)));
        }

        [Fact]
        public async Task MonitorMarcaItemProntoEPassaParaEntrega()
        {
            var web = await WebAppFixture.Equipe();
            Assert.Contains("Cozinha Teste", await web.GetStringAsync("/Comanda/Monitor"));
            // Marker of the item in the monitor page's script; the doubled brace is one literal
            // brace.
            var item = $"codigoItemPedido: {db.CodigoItem} }}";
            Assert.Contains(item, await web.GetStringAsync("/Comanda/Monitor/Produzir/" + db.CodigoCozinha));

            // Marks the item produced for the fixture's kitchen; the JSON reply names the item by
            // id.
            var json = await (await web.PostAsync("/Comanda/Monitor/MarcarProduzido", Form("codigoItemPedido", db.CodigoItem.ToString(), "codigoCozinha", db.CodigoCozinha.ToString()))).Content.ReadAsStringAsync();

            Assert.Contains("\"id\":" + db.CodigoItem, json);
            // The producer recorded is the fixture's waiter contact, and the produced time is set.
            Assert.Equal(db.CodigoContatoGarcom, db.Inserir("select CODIGOCOLABORADORPRODUZIDO from ITENSPEDIDO where CODIGO = @p0 and DATAHORAPRODUZIDO is not null", db.CodigoItem));
            // Once produced, the item leaves the produce list.
            Assert.DoesNotContain(item, await web.GetStringAsync("/Comanda/Monitor/Produzir/" + db.CodigoCozinha));
            // It now appears under acao=Entregar instead.
            Assert.Contains(item, await web.GetStringAsync($"/Comanda/Monitor/Produzir/{db.CodigoCozinha}?acao=Entregar"));
        }

        /// <summary>
        /// SmartPos works with a plain client: its index, the order items and the print text of the
        /// fixture's order.
        /// </summary>
        [Fact]
        public async Task SmartPosDaItensETextoDaContaDoPedido()
        {
            var web = WebAppFixture.Navegador();

            // The index returns a JSON string, hence the quotes inside the expected text.
            Assert.Equal("\"SmartPOS\"", await web.GetStringAsync("/Comanda/SmartPos"));
            Assert.Contains(WebAppFixture.Produto, await web.GetStringAsync("/Comanda/SmartPos/GetOrderItems?codigoPedido=" + db.CodigoPedido));
            var texto = await web.GetStringAsync("/Comanda/SmartPos/GetPrintText?codigoPedido=" + db.CodigoPedido);
            // The print text must not be an error object and must contain the product.
            Assert.DoesNotContain("\"Error\"", texto);
            Assert.Contains(WebAppFixture.Produto, texto);
        }

        [Fact]
        public async Task CardapioCadastraClienteNaMesaPoeNoCarrinhoEEnvia()
        {
            var web = WebAppFixture.Navegador();
            // Opening table 12's login first ties the sign-in to that table; the order checked
            // below has NUMERO 12.
            await web.GetAsync("/Cardapio/Login/Mesa/12");
            var login = await WebAppFixture.EnviarFormulario(web, "/Cardapio/Login", "/Cardapio/Login/Opcional",
                new Dictionary<string, string> { ["Nome"] = "Ana Cardápio", ["Telefone"] = "51999990000" });

            // Sign-in redirects to the category list.
            Assert.Equal("/Cardapio/Produto/Categoria", login.Headers.Location.OriginalString, StringComparer.OrdinalIgnoreCase);
            // Sign-in creates a CF contact with the typed name and phone and an open order for
            // table 12 owned by it.
            var pedido = db.Inserir("select p.CODIGO from PEDIDOS p join CONTATOS c on c.CODIGO = p.CODIGOCONTATOCLIENTE where p.NUMERO = 12 and p.DATAFECHAMENTO is null and c.TIPO = 'CF' and c.NOME = @p0 and c.FONEPRINCIPAL = '51999990000'", "Ana Cardápio");

            var add = await web.PostAsync("/Cardapio/Produto/Add/" + db.CodigoDetalhe, Form("CodigoProdutoDetalhe", db.CodigoDetalhe.ToString(), "Quantidade", "2"));
            Assert.Contains("Adicionado!", await add.Content.ReadAsStringAsync());
            // Adding only fills the cart: no item row exists until the order is sent from Review.
            Assert.Equal(0, db.Inserir("select count(*) from ITENSPEDIDO where CODIGOPEDIDO = @p0", pedido));
            // O combo do banco: o seu único item tem o X-Teste como opção, a 6,00 no combo.
            var combo = db.CodigoCombo;
            // The combo product's detail and its combo item, both needed as form field values.
            var detalheCombo = db.Inserir("select CODIGO from PRODUTODETALHE where CODIGOPRODUTO = @p0", combo);
            var itemCombo = db.Inserir("select CODIGO from COMBOITEM where CODIGOPRODUTODETALHE = @p0", detalheCombo);
            Assert.Contains("Lanche", await web.GetStringAsync("/Cardapio/Produto/Add/" + combo));
            // Picks the fixture product as the option of the combo's first item.
            add = await web.PostAsync("/Cardapio/Produto/Add/" + combo, Form("CodigoProdutoDetalhe", detalheCombo.ToString(), "ComboItens[0].Codigo", itemCombo.ToString(), "ComboItens[0].OpcaoSelecionada.Produto.Codigo", db.CodigoDetalhe.ToString()));
            Assert.Contains("Adicionado!", await add.Content.ReadAsStringAsync());
            // Review is posted with no extra fields.
            var envio = await WebAppFixture.EnviarFormulario(web, "/Cardapio/Pedido/Review", "/Cardapio/Pedido/Review", new Dictionary<string, string>());

            Assert.Equal("/Cardapio", envio.Headers.Location.OriginalString.TrimEnd('/'), StringComparer.OrdinalIgnoreCase);
            // Two units of the product, counted on top-level lines so the combo's option line is
            // left out.
            Assert.Equal(2m, Convert.ToDecimal(db.Ler("select sum(QUANTIDADE) from ITENSPEDIDO where CODIGOPEDIDO = @p0 and CODIGOPRODUTODETALHE = @p1 and CODIGOPAI is null", pedido, db.CodigoDetalhe)));
            // O combo (tipo 3) leva o X-Teste como item de combo (tipo 4) pelo preço da opção.
            Assert.Equal(6m, Convert.ToDecimal(db.Ler("select f.VALORUNITARIO from ITENSPEDIDO f join ITENSPEDIDO c on c.CODIGO = f.CODIGOPAI where c.CODIGOPEDIDO = @p0 and c.CODIGOPRODUTODETALHE = @p1 and c.CODIGOITEMPEDIDOTIPO = 3 and f.CODIGOITEMPEDIDOTIPO = 4", pedido, detalheCombo)));
            Assert.Equal("M-P2", db.Ler("select TAG from PEDIDOS where CODIGO = @p0", pedido));
        }

        // Carrinho (Pedido/Review): o combo (pai a 0,00) e a pizza de dois sabores (pai de quantidade 0) mostram
        // cada um o valor com os filhos: a opção do combo a 6,00 e as metades de 40,00 e 50,00 (duas pizzas: 90,00).
        [Fact]
        public async Task CardapioCarrinhoMostraComboEPizzaComOsFilhos()
        {
            // Two flavors at 40 and 50; the size code is not needed here.
            var (tamanho, atum, bacon) = PizzaDeDoisSabores("Atum", "Bacon");
            var detalheCombo = db.Inserir("select CODIGO from PRODUTODETALHE where CODIGOPRODUTO = @p0", db.CodigoCombo);
            var web = WebAppFixture.Navegador();
            // Table 18's customer signs in before anything goes into the cart.
            await web.GetAsync("/Cardapio/Login/Mesa/18");
            await WebAppFixture.EnviarFormulario(web, "/Cardapio/Login", "/Cardapio/Login/Opcional", new Dictionary<string, string> { ["Nome"] = "Caio Carrinho", ["Telefone"] = "51999990002" });

            // Adds the combo with the fixture product as its option.
            await web.PostAsync("/Cardapio/Produto/Add/" + db.CodigoCombo, Form("CodigoProdutoDetalhe", detalheCombo.ToString(), "ComboItens[0].Codigo", db.Inserir("select CODIGO from COMBOITEM where CODIGOPRODUTODETALHE = @p0", detalheCombo).ToString(), "ComboItens[0].OpcaoSelecionada.Produto.Codigo", db.CodigoDetalhe.ToString()));
            // The second flavor as the other part, with the default quantity.
            await web.PostAsync("/Cardapio/Produto/Add/" + atum, Form("CodigoProdutoDetalhe", atum.ToString(), "TodasPartes[0].Codigo", bacon.ToString()));
            // The same pizza again with quantity 2, which must stay a separate cart line.
            await web.PostAsync("/Cardapio/Produto/Add/" + atum, Form("CodigoProdutoDetalhe", atum.ToString(), "TodasPartes[0].Codigo", bacon.ToString(), "Quantidade", "2"));
            var carrinho = await web.GetStringAsync("/Cardapio/Pedido/Review");

            // The combo line shows its option's 6,00; [.,] accepts either decimal separator.
            Assert.Matches("Combo Teste</td><td>[^<]*6[.,]00<", carrinho);
            // One two-flavor pizza shows 45,00.
            Assert.Matches("Atum[^<]*</td><td>[^<]*45[.,]00<", carrinho);
            // The line with quantity 2 shows 90,00.
            Assert.Matches("Atum[^<]*</td><td>[^<]*90[.,]00<", carrinho);
        }

        // Wizard/Add: a observação escolhida vai para os detalhes do item; o complemento e o outro produto
        // escolhidos entram como filhos, com as suas quantidades e preços, já no total do carrinho.
        [Fact]
        public async Task CardapioWizardGuardaAsRespostasNoItem()
        {
            // Two plain products with details, açaí at 20 and granola at 2.
            var acai = db.ProdutoComDetalhe("Açaí Teste", 20, 1);
            var granola = db.ProdutoComDetalhe("Granola Teste", 2, 3);
            // Turns on the wizard for the açaí detail.
            db.Executar("insert into PRODUTODETALHEWIZARD (CODIGOPRODUTODETALHE, TITULO, STATUS, DATAINSERT) values (@p0, 'Monte', 1, @p1)", acai, DateTime.Now);
            var campos = new Dictionary<string, string> { ["CodigoProduto"] = "0", ["CodigoProdutoDetalhe"] = acai.ToString(), ["Quantidade"] = "1" };
            // Three questions with one option each: the first is only an observation text, the
            // other two are products.
            var opcoes = new (int?, string)[] { (null, "Morango"), (granola, null), (db.CodigoDetalhe, null) };
            for (int i = 0; i < opcoes.Length; i++)
            {
                // Each question allows zero or one answer.
                var pergunta = db.Inserir("insert into WIZARDPERGUNTAS (DESCRICAO, QTDRESPOSTASMIN, QTDRESPOSTASMAX, QTDITENSMIN, QTDITENSMAX, DATAINSERT) values (@p0, 0, 1, 0, 0, @p1) returning CODIGO", "Pergunta " + i, DateTime.Now);
                db.Executar("insert into WIZARD (CODIGOPRODUTODETALHE, CODIGOWIZARDPERGUNTA, DATAINSERT, ORDEM) values (@p0, @p1, @p2, @p3)", acai, pergunta, DateTime.Now, i);
                // Form fields for question i, choosing its one option at quantity 2.
                campos[$"Perguntas[{i}].CodigoPergunta"] = pergunta.ToString();
                campos[$"Perguntas[{i}].OpcoesEscolhidas[0].Quantidade"] = "2";
                // OBSERVACAO and OBSERVACAOCUPOM both take the same value; each option allows up
                // to 2 in steps of 1, so the chosen quantity of 2 is in range.
                campos[$"Perguntas[{i}].OpcoesEscolhidas[0].CodigoOpcao"] = db.Inserir("insert into WIZARDOPCOES (CODIGOWIZARDPERGUNTA, CODIGOPRODUTODETALHE, OBSERVACAO, OBSERVACAOCUPOM, QTDMIN, QTDMAX, MULTIPLODE, DATAINSERT) values (@p0, @p1, @p2, @p2, 0, 2, 1, @p3) returning CODIGO",
                    pergunta, opcoes[i].Item1, opcoes[i].Item2, DateTime.Now).ToString();
            }
            var web = WebAppFixture.Navegador();
            await web.GetAsync("/Cardapio/Login/Mesa/14");
            await WebAppFixture.EnviarFormulario(web, "/Cardapio/Login", "/Cardapio/Login/Opcional", new Dictionary<string, string> { ["Nome"] = "Bia Wizard", ["Telefone"] = "51999990001" });

            Assert.Contains("Adicionado!", await (await web.PostAsync("/Cardapio/Wizard/Add/0", new FormUrlEncodedContent(campos))).Content.ReadAsStringAsync());
            // 44 is the açaí's 20 plus two granolas at 2 plus two units of the fixture product.
            Assert.Matches("44[.,]00", await web.GetStringAsync("/Cardapio/Pedido/Review"));
            await WebAppFixture.EnviarFormulario(web, "/Cardapio/Pedido/Review", "/Cardapio/Pedido/Review", new Dictionary<string, string>());
            // The chosen observation lands in the item's DETALHES, which is how the açaí line is
            // found.
            var item = db.Inserir("select i.CODIGO from ITENSPEDIDO i join PEDIDOS p on p.CODIGO = i.CODIGOPEDIDO where p.NUMERO = 14 and i.CODIGOPRODUTODETALHE = @p0 and i.DETALHES = 'Morango'", acai);
            // The parent line plus its children add up to the cart's 44.
            Assert.Equal(44m, Convert.ToDecimal(db.Ler("select sum(QUANTIDADE * VALORUNITARIO) from ITENSPEDIDO where CODIGO = @p0 or CODIGOPAI = @p0", item)));
            // Both product answers are children of the açaí line with quantity 2.
            Assert.Equal(2, db.Inserir("select count(*) from ITENSPEDIDO where CODIGOPAI = @p0 and QUANTIDADE = 2 and CODIGOPRODUTODETALHE in (@p1, @p2)", item, granola, db.CodigoDetalhe));
        }

        // Wizard/Add de duas pizzas meio a meio (40,00 e 50,00): as metades levam a quantidade (2 x 45,00); os dois
        // outros produtos escolhidos entram como linhas à parte, cada uma com o seu código no carrinho.
        [Fact]
        public async Task CardapioWizardPizzaMeioAMeioEmQuantidadeComOutrosProdutos()
        {
            var (tamanho, frango, milho) = PizzaDeDoisSabores("Frango", "Milho");
            // Turns on the wizard for the first flavor's detail.
            db.Executar("insert into PRODUTODETALHEWIZARD (CODIGOPRODUTODETALHE, TITULO, STATUS, DATAINSERT) values (@p0, 'Bebidas', 1, @p1)", frango, DateTime.Now);
            // One question allowing up to two answers.
            var pergunta = db.Inserir("insert into WIZARDPERGUNTAS (DESCRICAO, QTDRESPOSTASMIN, QTDRESPOSTASMAX, QTDITENSMIN, QTDITENSMAX, DATAINSERT) values ('Leve junto', 0, 2, 0, 0, @p0) returning CODIGO", DateTime.Now);
            db.Executar("insert into WIZARD (CODIGOPRODUTODETALHE, CODIGOWIZARDPERGUNTA, DATAINSERT, ORDEM) values (@p0, @p1, @p2, 0)", frango, pergunta, DateTime.Now);
            // Quantity 2 of a two-flavor pizza, with the second flavor sent as part 0.
            var campos = new Dictionary<string, string> { ["CodigoProduto"] = "0", ["CodigoProdutoDetalhe"] = frango.ToString(), ["Quantidade"] = "2", ["SelectedPartes[0]"] = milho.ToString(), ["Perguntas[0].CodigoPergunta"] = pergunta.ToString() };
            // The two other products: the fixture detail and a juice at 5.
            var outros = new[] { db.CodigoDetalhe, db.ProdutoComDetalhe("Suco Teste", 5, 1) };
            for (int i = 0; i < outros.Length; i++)
                campos[$"Perguntas[0].OpcoesEscolhidas[{i}].CodigoOpcao"] = db.Inserir("insert into WIZARDOPCOES (CODIGOWIZARDPERGUNTA, CODIGOPRODUTODETALHE, QTDMIN, QTDMAX, MULTIPLODE, DATAINSERT) values (@p0, @p1, 0, 1, 1, @p2) returning CODIGO", pergunta, outros[i], DateTime.Now).ToString();
            var web = WebAppFixture.Navegador();
            await web.GetAsync("/Cardapio/Login/Mesa/17");
            await WebAppFixture.EnviarFormulario(web, "/Cardapio/Login", "/Cardapio/Login/Opcional", new Dictionary<string, string> { ["Nome"] = "Rui Pizza", ["Telefone"] = "51999990003" });

            Assert.Contains("Adicionado!", await (await web.PostAsync("/Cardapio/Wizard/Add/0", new FormUrlEncodedContent(campos))).Content.ReadAsStringAsync());
            var carrinho = await web.GetStringAsync("/Cardapio/Pedido/Review");
            // 90,00 is two pizzas at 45,00.
            Assert.Matches("Frango[^<]*</td><td>[^<]*90[.,]00<", carrinho);
            // Cart line codes taken from the editar(code, 0) calls in the page.
            var codigos = Regex.Matches(carrinho, @"editar\((\d+), 0\)").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // Three distinct codes: the pizza and each other product have their own line.
            Assert.Equal(3, codigos.Distinct().Count());
            // And no line repeats, so there are exactly three.
            Assert.Equal(3, codigos.Count);
            await WebAppFixture.EnviarFormulario(web, "/Cardapio/Pedido/Review", "/Cardapio/Pedido/Review", new Dictionary<string, string>());
            // After sending, the pizza's flavor lines for table 17 total 90.
            Assert.Equal(90m, Convert.ToDecimal(db.Ler("select sum(i.QUANTIDADE * i.VALORUNITARIO) from ITENSPEDIDO i join PEDIDOS p on p.CODIGO = i.CODIGOPEDIDO where p.NUMERO = 17 and i.CODIGOPRODUTODETALHE in (@p0, @p1)", frango, milho)));
        }

        // Um pedido de entrega novo (status I) está em Para Produzir; agrupado (DoGroup) pelo garçom logado, passa para Em Produção.
        [Fact]
        public async Task SmartDeliveryDaConfiguracoesEPedidosParaProduzir()
        {
            // A CF contact whose required numeric columns are zero and whose credit block is 'N'.
            var cliente = db.Inserir("insert into CONTATOS (NOME, TIPO, LIMITECREDITOCONTACORRENTE, BLOQUEARVENDAAPOSLIMITE, SALDOATUALCONTACORRENTE, COMISSAOCOLABORADOR, ICMSDESONDIMINUIVALORNF) values ('Cliente Entrega', 'CF', 0, 'N', 0, 0, 0) returning CODIGO");
            // Principal address with coordinates.
            var endereco = db.Inserir("insert into ENDERECO (CODIGOCONTATO, PRINCIPAL, LOGRADOURO, NUMERO, BAIRRO, LAT, LON, DATAINSERT) values (@p0, true, 'Rua B', '7', 'Centro', -27.5, -48.5, @p1) returning CODIGO", cliente, DateTime.Now);
            // Order 301 for that contact.
            var pedido = db.Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, CODIGOCONTATOCLIENTE, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM) values (@p0, 301, @p1, 0, '', 'N', 'N', 1, 1) returning CODIGO", DateTime.Now, cliente);
            // DELIVERY row with status 'I' and not scheduled, which puts the order in Para
            // Produzir.
            db.Executar("insert into DELIVERY (CODIGOPEDIDO, CODIGOCONTATO, ENDERECO, NUMERO, BAIRRO, STATUS, CODIGOTIPOENTREGA, CODIGOENDERECO, AGENDADO) values (@p0, @p1, 'Rua B', '7', 'Centro', 'I', 1, @p2, false)", pedido, cliente, endereco);
            var web = await WebAppFixture.Equipe();
            // Marker that opens the order's object in the JSON lists.
            var item = $"\"orderId\":{pedido},";

            // Settings must answer Success true as JSON.
            Assert.Contains("\"Success\":true", await web.GetStringAsync("/SmartDelivery/App/Settings?asJson=true"));
            Assert.Contains(item + "\"orderCustomerName\":\"Cliente Entrega\"", await web.GetStringAsync("/SmartDelivery/ParaProduzir/GetOrders"));
            // Groups the selected order; the group records the signed-in user as its creator.
            Assert.Contains("\"Success\":true", await (await web.PostAsync("/SmartDelivery/ParaProduzir/DoGroup", Form("Selecteds", pedido.ToString()))).Content.ReadAsStringAsync());
            var emProducao = await web.GetStringAsync("/SmartDelivery/EmProducao/GetOrders");
            // The order is first in its new group.
            Assert.Contains(item + "\"sequence\":1", emProducao);
            Assert.Contains("\"groupCreatedBy\":\"Garçom\"", emProducao);
            // Grouped orders leave Para Produzir.
            Assert.DoesNotContain(item, await web.GetStringAsync("/SmartDelivery/ParaProduzir/GetOrders"));
        }

        // App/Index: o mapa com a chave do Google Maps, centrado no ponto central (CONFIG LAT/LON) das configurações,
        // com os pinos dos pedidos para produzir e dos grupos para entrega nas suas posições.
        [Fact]
        public async Task SmartDeliveryMostraMapaComChaveCentroEPinos()
        {
            // Sets the map key the page reads.
            db.Executar("update CONFIGURACAO set VALOR = 'chave-mapa-teste' where PARAMETRO = 'ChaveLocalGoogleMapsApi'");
            // Sets the center on every CONFIG row.
            db.Executar("update CONFIG set LAT = -27.59, LON = -48.55");
            var cliente = db.Inserir("insert into CONTATOS (NOME, TIPO, LIMITECREDITOCONTACORRENTE, BLOQUEARVENDAAPOSLIMITE, SALDOATUALCONTACORRENTE, COMISSAOCOLABORADOR, ICMSDESONDIMINUIVALORNF) values ('Cliente Mapa', 'CF', 0, 'N', 0, 0, 0) returning CODIGO");
            // These address coordinates become the order's pin.
            var endereco = db.Inserir("insert into ENDERECO (CODIGOCONTATO, PRINCIPAL, LOGRADOURO, NUMERO, BAIRRO, LAT, LON, DATAINSERT) values (@p0, true, 'Rua Mapa', '5', 'Centro', -27.61, -48.57, @p1) returning CODIGO", cliente, DateTime.Now);
            var pedido = db.Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, CODIGOCONTATOCLIENTE, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM) values (@p0, 501, @p1, 0, '', 'N', 'N', 1, 1) returning CODIGO", DateTime.Now, cliente);
            db.Executar("insert into DELIVERY (CODIGOPEDIDO, CODIGOCONTATO, ENDERECO, NUMERO, BAIRRO, STATUS, CODIGOTIPOENTREGA, CODIGOENDERECO, AGENDADO) values (@p0, @p1, 'Rua Mapa', '5', 'Centro', 'I', 1, @p2, false)", pedido, cliente, endereco);
            var web = await WebAppFixture.Equipe();

            var pagina = await web.GetStringAsync("/SmartDelivery/App");
            // The page must load the map script with the configured key.
            Assert.Contains("maps.googleapis.com/maps/api/js?key=chave-mapa-teste&", pagina);
            // Collects every quoted /SmartDelivery/ URL in the page and decodes HTML entities, so
            // each source the page loads can be fetched as is.
            var fontes = Regex.Matches(pagina, "\"(/SmartDelivery/[^\"]+)\"").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
            // Exactly one source is the JSON settings, and it carries the configured center.
            Assert.Contains("\"PontoCentral\":{\"lat\":-27.59,\"lng\":-48.55}", await web.GetStringAsync(Assert.Single(fontes, f => f.Contains("/Settings?asJson"))));
            // The Para Produzir source places the order's pin at its address coordinates; [^}]
            // keeps the match inside that order's object.
            Assert.Matches($"\"orderId\":{pedido},[^}}]*\"lat\":-27.61,\"lng\":-48.57", await web.GetStringAsync(Assert.Single(fontes, f => f.Contains("ParaProduzir/GetOrders"))));
            // The page must also load the Para Entrega orders.
            Assert.Contains(fontes, f => f.Contains("ParaEntrega/GetOrders"));
        }

        // Um pedido de entrega do iFood como o atendimento do pedido online o grava (origem DeliveryHub, ligado ao seu
        // ORDERINTEGRATION): a Comanda o abre e leva ao pagamento, que lê a integração pelo DeliveryHub.
        [Fact]
        public async Task ComandaAbreOPedidoDeMarketplaceEVaiAoPagamento()
        {
            var agora = DateTime.Now;
            // Order for table 5 with 10 of items and 5 of delivery, total 15, origin 7.
            var pedido = db.Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, VALORTOTALITENS, VALORTOTAL) values (@p0, 5, 5, 'D', 'N', 'N', 1, 7, 10, 15) returning CODIGO", agora);
            // One item of 10 for the fixture product, with the same origin.
            db.Executar("insert into ITENSPEDIDO (CODIGOPEDIDO, CODIGOPRODUTO, CODIGOPRODUTODETALHE, NOMEPRODUTO, QUANTIDADE, VALORUNITARIO, VALORITEM, VALORTOTAL, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, DATAHORACADASTRO, CODIGOITEMPEDIDOTIPO, CODIGOPEDIDOORIGEM) "
                + "values (@p0, @p1, @p2, @p3, 1, 10, 10, 10, '', 'N', 4, 'N', @p4, 1, 7)", pedido, db.CodigoProduto, db.CodigoDetalhe, WebAppFixture.Produto, agora);
            // Integration row for the order with a new random ORIGINALID, so it matches no other
            // row.
            var integracao = db.Inserir("insert into ORDERINTEGRATION (STATUSORDER, STATUSITEMS, ISINTEGRATED, ISIMPORTED, ISCANCELED, ISSHIPPABLE, INSERTEDAT, PROVIDERORIGIN, ORIGINALID, DISPLAYID, MERCHANTID) "
                + "values (1, 0, true, true, false, true, @p0, 4, @p1, '4321', 'loja-web') returning ID", agora, Guid.NewGuid().ToString());
            // The local link row ties the integration row to the order, which is how the payment
            // screen reaches the integration.
            db.Executar("insert into ORDERINTEGRATIONLOCALLINK (ORDERINTEGRATIONID, LOCALORDERID, LOCALUSERID, INSERTEDAT) values (@p0, @p1, 1, @p2)", integracao, pedido, agora);
            var web = await WebAppFixture.Equipe();

            Assert.Contains(WebAppFixture.Produto, await web.GetStringAsync("/Comanda/Home/Details?numero=5"));
            // PagarConta redirects to this order's payment screen.
            var pagar = await web.GetAsync($"/Comanda/Home/PagarConta?CodigoPedido={pedido}&Numero=5");
            Assert.Contains("/Comanda/Home/Pagamento", pagar.Headers.Location.OriginalString, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("id=\"restante\"", await web.GetStringAsync("/Comanda/Home/Pagamento?CodigoPedido=" + pedido));
        }

        [Fact]
        public async Task ConfigComBancoConfiguradoVaiParaOInicioEQrCodeListaAsMesas()
        {
            var web = WebAppFixture.Navegador();

            var config = await web.GetAsync("/Home/Config");
            // With the database configured, Config redirects away instead of showing the setup
            // form.
            Assert.Equal(HttpStatusCode.Found, config.StatusCode);
            Assert.DoesNotContain("Config", config.Headers.Location.OriginalString);
            var qr = await web.GetStringAsync("/Home/QRCode?url=http://mesa.test");
            // The QR page lists the tables, each linking to its menu login with the path
            // URL-encoded.
            Assert.Contains("<p>20</p>", qr);
            Assert.Contains("Cardapio%2fLogin%2fMesa%2f1", qr, StringComparison.OrdinalIgnoreCase);
            var png = await web.GetAsync("/Home/GetQRCode?url=http://mesa.test/Cardapio/Login/Mesa/1");
            Assert.Equal("image/png", png.Content.Headers.ContentType.MediaType);
            // 0x89 is the first byte of the PNG signature.
            Assert.Equal(0x89, (await png.Content.ReadAsByteArrayAsync())[0]);
        }

        // Pix online lançado na tela de pagamento com 1500: a tela do Pix recebe o valor num formato que ela lê.
        [Fact]
        public async Task PixOnlineDeMilOuMaisAbreATelaDoPixComOValor()
        {
            db.Executar("update CONFIGURACAO set VALOR = 'tok-web' where PARAMETRO = 'PaymentHubUserToken'");
            // Payment form 21 is upserted as an online form, so running this twice does not fail
            // on the key.
            db.Executar("update or insert into FORMASPAGAMENTO (CODIGO, DESCRICAO, ATIVO, CODIGOFISCAL, ONLINE) values (21, 'PIX ONLINE', 1, 17, 1) matching (CODIGO)");
            var pedido = db.Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, VALORTOTALITENS, VALORTOTAL) values (@p0, 22, 0, 'D', 'N', 'N', 1, 1, 2000, 2000) returning CODIGO", DateTime.Now);
            db.Executar("insert into ITENSPEDIDO (CODIGOPEDIDO, CODIGOPRODUTO, CODIGOPRODUTODETALHE, NOMEPRODUTO, QUANTIDADE, VALORUNITARIO, VALORITEM, VALORTOTAL, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, DATAHORACADASTRO, CODIGOITEMPEDIDOTIPO, CODIGOPEDIDOORIGEM) "
                + "values (@p0, @p1, @p2, @p3, 1, 2000, 2000, 2000, '', 'S', 4, 'N', @p4, 1, 1)", pedido, db.CodigoProduto, db.CodigoDetalhe, WebAppFixture.Produto, DateTime.Now);
            var web = await WebAppFixture.Equipe();

            // An online Pix payment is not stored directly: the post redirects to the Pix screen.
            var pix = await web.PostAsync("/Comanda/Pagamento/AddPagamento", Form("CodigoPedido", pedido.ToString(), "CodigoFormaPagto", "21", "ValorRecebido", "1500"));
            Assert.Contains("/Comanda/Pagamento/AddPagamentoPix", pix.Headers.Location.OriginalString, StringComparison.OrdinalIgnoreCase);
            var tela = await web.GetAsync(pix.Headers.Location);
            Assert.Equal(HttpStatusCode.OK, tela.StatusCode);
            // The value arrives as 1500, with no grouping separator.
            Assert.Contains("name=\"valorRecebido\" value=\"1500\"", await tela.Content.ReadAsStringAsync());
        }

        /// <summary>Um tamanho de pizza de duas partes com dois sabores nele, de 40 e de 50.</summary>
        private (int, int, int) PizzaDeDoisSabores(string sabor40, string sabor50)
        {
            // Personalized product that the size belongs to.
            var personalizado = db.Inserir("insert into PRODUTOPERSONALIZADO (DESCRICAO, DATAINSERT) values ('Pizza', @p0) returning CODIGO", DateTime.Now);
            // Size 'Grande' with at most two parts.
            var tamanho = db.Inserir("insert into PRODUTOTAMANHO (CODIGOPRODUTOPERSONALIZADO, DESCRICAO, SIGLA, DATAINSERT, QTDMAXIMAPARTES) values (@p0, 'Grande', 'G', @p1, 2) returning CODIGO", personalizado, DateTime.Now);
            // Two flavor products with details, priced 40 and 50.
            var sabores = (db.ProdutoComDetalhe(sabor40, 40, 5), db.ProdutoComDetalhe(sabor50, 50, 5));
            // Links both flavor details to the size.
            db.Executar("update PRODUTODETALHE set CODIGOPRODUTOTAMANHO = @p0 where CODIGO in (@p1, @p2)", tamanho, sabores.Item1, sabores.Item2);
            // Returns the size code and the two flavor detail codes, in that order.
            return (tamanho, sabores.Item1, sabores.Item2);
        }

        /// <summary>Pedido de um cliente com um item de 10, com o Pix online (PaymentHub) ligado.</summary>
        private int PedidoDeDezComPixOnline(string nome, string email, int numero)
        {
            // The user token together with form 21 is what the payment screen needs to offer
            // online Pix.
            db.Executar("update CONFIGURACAO set VALOR = 'tok-web' where PARAMETRO = 'PaymentHubUserToken'");
            db.Executar("update or insert into FORMASPAGAMENTO (CODIGO, DESCRICAO, ATIVO, CODIGOFISCAL, ONLINE) values (21, 'PIX ONLINE', 1, 17, 1) matching (CODIGO)");
            // Customer with the given name and email and a document number.
            var cliente = db.Inserir("insert into CONTATOS (NOME, TIPO, EMAIL, CNPJOUCPF, LIMITECREDITOCONTACORRENTE, BLOQUEARVENDAAPOSLIMITE, SALDOATUALCONTACORRENTE, COMISSAOCOLABORADOR, ICMSDESONDIMINUIVALORNF) "
                + "values (@p0, 'CF', @p1, '12345678909', 0, 'N', 0, 0, 0) returning CODIGO", nome, email);
            // Order with the given number and totals of 10, owned by that customer.
            var pedido = db.Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, VALORTOTALITENS, VALORTOTAL, CODIGOCONTATOCLIENTE) values (@p0, @p1, 0, 'D', 'N', 'N', 1, 1, 10, 10, @p2) returning CODIGO", DateTime.Now, numero, cliente);
            db.Executar("insert into ITENSPEDIDO (CODIGOPEDIDO, CODIGOPRODUTO, CODIGOPRODUTODETALHE, NOMEPRODUTO, QUANTIDADE, VALORUNITARIO, VALORITEM, VALORTOTAL, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, DATAHORACADASTRO, CODIGOITEMPEDIDOTIPO, CODIGOPEDIDOORIGEM) "
                + "values (@p0, @p1, @p2, @p3, 1, 10, 10, 10, '', 'S', 4, 'N', @p4, 1, 1)", pedido, db.CodigoProduto, db.CodigoDetalhe, WebAppFixture.Produto, DateTime.Now);
            return pedido;
        }

        // Os serviços externos pelas telas: o Pix online da Comanda mostra o QR-Code da cobrança criada no PaymentHub, que
        // fica pendente sem lançar pagamento; o cadastro do Cardápio com CEP grava o endereço que o serviço de CEP dá.
        [Fact]
        public async Task PixOnlineDaComandaFicaPendenteECadastroComCepPreencheOEndereco()
        {
            var pedido = PedidoDeDezComPixOnline("Cliente Pix", "pix@cliente.com", 17);
            var web = await WebAppFixture.Equipe();

            // Com o token do PaymentHub, o Pix da tela de pagamento vira Pix online.
            Assert.Contains("PIX ONLINE", await web.GetStringAsync($"/Comanda/Pagamento/AddPagamento?formaPagamento=18&codigoPedido={pedido}"));
            // Generating the QR code creates a charge on the Pix service, and the page carries its
            // id.
            var pagina = await web.GetStringAsync($"/Comanda/Pagamento/AddPagamentoPix?formaPagamento=21&codigoPedido={pedido}&valorRecebido=10&gerarQRCodePix=true");
            // Reads that charge back from the local Pix service by id.
            var cobranca = ServicosLocais.PaymentHub.Consultar(Regex.Match(pagina, "pagamentoIdPix: \"([^\"]+)\"").Groups[1].Value);
            Assert.NotNull(cobranca);
            Assert.Equal(10m, cobranca.Valor);
            // The page embeds the charge's QR image as a base64 PNG data URI.
            Assert.Contains("data:image/png;base64," + cobranca.ImagemQr + "\"", pagina);
            // Verifying an unpaid charge answers false.
            var situacao = await web.GetStringAsync($"/Comanda/Pagamento/VerificarPagamentoPix?codigoPedido={pedido}&pagamentoIdPix={cobranca.Id}&valorRecebido=10");
            Assert.Contains("\"success\":false", situacao);
            // The charge stays Pending.
            Assert.Equal("Pending", cobranca.Situacao);
            // And no payment row is written for the order.
            Assert.Equal(0, db.Inserir("select count(*) from PAGAMENTOS where CODIGOPEDIDO = @p0", pedido));

            var cardapio = WebAppFixture.Navegador();
            // A second client signs in on the menu with a postal code and a street number.
            await cardapio.GetAsync("/Cardapio/Login/Mesa/18");
            var login = await WebAppFixture.EnviarFormulario(cardapio, "/Cardapio/Login", "/Cardapio/Login/Opcional",
                new Dictionary<string, string> { ["Nome"] = "Bruno Cep", ["Telefone"] = "51988880000", ["Cep"] = "01001-000", ["Numero"] = "100" });

            Assert.Equal(HttpStatusCode.Found, login.StatusCode);
            // The address the postal code service gives for that code.
            var endereco = Enderecos.PorCep("01001000");
            // The stored principal address must be that address with the typed number.
            Assert.Equal($"{endereco.Logradouro}, 100 - {endereco.Bairro} - {endereco.Cidade}/{endereco.UF}", db.Ler("select e.LOGRADOURO || ', ' || e.NUMERO || ' - ' || e.BAIRRO || ' - ' || e.CIDADE || '/' || e.UF "
                + "from ENDERECO e join CONTATOS c on c.CODIGO = e.CODIGOCONTATO where c.FONEPRINCIPAL = '51988880000' and e.PRINCIPAL"));
        }

        // Pix online pago: a verificação e o cancelamento (que acha o Pix já pago) lançam o valor pago no PaymentHub,
        // não o valorRecebido que a tela manda.
        [Fact]
        public async Task PixOnlinePagoLancaOValorDaCobrancaNaVerificacaoENoCancelamento()
        {
            var pedido = PedidoDeDezComPixOnline("Cliente Pix Pago", "pago@cliente.com", 23);
            var web = await WebAppFixture.Equipe();
            // Creates a charge for the given value, marks it paid on the Pix service, and returns
            // its id.
            async Task<string> PixPago(string valor)
            {
                var pagina = await web.GetStringAsync($"/Comanda/Pagamento/AddPagamentoPix?formaPagamento=21&codigoPedido={pedido}&valorRecebido={valor}&gerarQRCodePix=true");
                var id = Regex.Match(pagina, "pagamentoIdPix: \"([^\"]+)\"").Groups[1].Value;
                ServicosLocais.PaymentHub.MarcarPago(id);
                return id;
            }

            // Verification finds the charge of 4 paid and stores it, ignoring the valorRecebido of
            // 1 the screen sends.
            Assert.Contains("\"success\":true", await web.GetStringAsync($"/Comanda/Pagamento/VerificarPagamentoPix?codigoPedido={pedido}&pagamentoIdPix={await PixPago("4")}&valorRecebido=1"));
            // Cancelling a charge that is already paid stores its 6 instead.
            await web.PostAsync("/Comanda/Pagamento/CancelarPix", Form("codigoPedido", pedido.ToString(), "pagamentoIdPix", await PixPago("6"), "valorRecebido", "1"));

            // 10 is the two charge values, 4 plus 6, not twice the 1 the screen sent.
            Assert.Equal(10m, Convert.ToDecimal(db.Ler("select sum(VALOR) from PAGAMENTOS where CODIGOPEDIDO = @p0 and CODIGOFORMAPAGAMENTO = 21", pedido)));
        }

        // A Comanda sem pedido na sessão: o combo de opções únicas não entra, e a tela do combo abre em vez de se
        // redirecionar a si mesma.
        [Fact]
        public async Task ComboQueNaoEntraSozinhoAbreOFormularioSemRedirecionar()
        {
            var web = await WebAppFixture.Equipe();

            var combo = await web.GetAsync("/Comanda/Pedido/AddCombo/" + db.CodigoCombo);

            // The combo form is shown with 200 instead of a redirect to itself.
            Assert.Equal(HttpStatusCode.OK, combo.StatusCode);
            // The form offers the option field of the combo's first item.
            Assert.Contains("ComboItens[0].OpcaoSelecionada.Produto.Codigo", await combo.Content.ReadAsStringAsync());
        }
    }
}
