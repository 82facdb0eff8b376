using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Consumer.ServiceAbstractions;
using Consumer.Services;
using Consumer.Utils.WindowsDesktop;
using Consumer.Utils.WindowsDesktop.Extensions;
using FirebirdSql.Data.FirebirdClient;
using Consumer.Tests.Servicos;
using Consumer.Tests.Suporte;
using Xunit;

namespace Consumer.Tests.Mobile
{
    /// <summary>
    /// Dados mínimos no banco do web app (consumer_web_tests.fdb, criado por tests/run): um garçom
    /// administrador com caixa aberto, CONFIG com 20 mesas, CONFIGNFCE (fiscal inativo), os parâmetros,
    /// a impressão local (CONFIGLOCAL) da máquina, uma cozinha, um produto de 10,00, um combo de uma
    /// opção (esse produto a 6,00), o cartão de crédito com a operadora VISA e um
    /// pedido aberto na mesa 13 com um item desse produto.
    /// </summary>
    public class WebAppFixture
    {
        public const string Login = "garcom", Senha = "1234", Produto = "X-Teste";
        public const int MesaAberta = 13;

        public string Conexao { get; }
        public int CodigoContatoGarcom, CodigoCozinha, Etiqueta, CodigoProduto, CodigoDetalhe, CodigoCombo, CodigoPedido, CodigoItem;

        public WebAppFixture()
        {
            var cs = new FbConnectionStringBuilder(Environment.GetEnvironmentVariable("CONSUMER_TEST_DB")
                ?? "DataSource=127.0.0.1;Port=3050;User=SYSDBA;Password=masterkey;Charset=ISO8859_1")
            { Database = Environment.GetEnvironmentVariable("CONSUMER_WEB_DB") ?? "/var/lib/firebird/3.0/data/consumer_web_tests.fdb" };
            Conexao = cs.ToString();
            // O web app de tests/run chama os serviços externos que os testes hospedam.
            ServicosLocais.Iniciar();
            var agora = DateTime.Now;
            CodigoContatoGarcom = Inserir("insert into CONTATOS (NOME, TIPO, LIMITECREDITOCONTACORRENTE, BLOQUEARVENDAAPOSLIMITE, SALDOATUALCONTACORRENTE, COMISSAOCOLABORADOR, ICMSDESONDIMINUIVALORNF) values (@p0, 'F', 0, 'N', 0, 0, 0) returning CODIGO", "Garçom Teste");
            var usuario = Inserir("insert into USUARIOS (CODIGOCONTATO, TIPO, LOGIN, SENHA, ATIVO) values (@p0, 'Administrador', @p1, @p2, 'S') returning CODIGO", CodigoContatoGarcom, Login, Senha);
            Inserir("insert into CAIXA (CODIGOUSUARIO, DATAABERTURA, SALDOINICIAL) values (@p0, @p1, 0) returning CODIGO", usuario, agora);
            Executar("insert into CONFIG (CHAVE, TOKEN, CNPJ, IE, AGRUPARITENS, PASTABACKUP, PIZZAVALORMAIOR, USARMAPASDELIVERY, IMPRIMIRCODPRODCUPOMCOZINHA, REMOVERPEDIDOVAZIOAUTOMATICO, IGNORAPRIMEIRODIGITOICBOX, COBRARCOMPLEMENTOPARCIAL, NOMEPRODUTOPERSONALIZADO, ATIVARPRODUTOPERSONALIZADO, MENSAGEMCUPOM1, MENSAGEMCUPOM2, ATRIBUIRUSUARIONOVOPEDIDO, REMOVERCOMPLEMENTOSCUPOM, EXIBIRDOCUMENTOCUPOM, IMPRIMIRCONTAAOMARCARFECHAMENTO, IMPRIMIRCUPOMCANCELAMENTO, REIMPRESSAOMOBILE, REMOVEROBSERVACOESCUPOM, NOMEESTABELECIMENTO, MESAOUCOMANDA, NUMEROFICHAS, TELEFONE, ENDERECO, NUMERO) "
                + "values ('', '', '', '', 'N', '', 'N', 'N', 'N', 'N', 'N', 'N', '', 'N', '', @p0, 'S', 'N', 'N', 'N', 'N', 'N', 'N', @p1, 'M', 20, '5133330000', 'Rua A', '1')", "Volte sempre", "Bar Teste");
            // Os parâmetros (CONFIGURACAO) com os seus valores padrão, como numa instalação.
            Assert.True(new ServiceFactory(null, new DbAccessSettings { ConnectionString = Conexao }).CriarConfiguracaoService().CriarParametros().Success);
            Executar("insert into CONFIGNFCE (CODIGO, UTILIZANFCE, AMBIENTE, REGIMETRIBUTARIO, MODELODOCUMENTOFISCAL, HABILITAITEMGORJETA, LIMITEPERCENTUALGORJETA, FUSOHORARIOAUTOMATICO, UTILIZANFE, AMBIENTENFE, EMITENFAUTOMATICO, EMITENFVIACOMPONENTE) values (1, 0, 2, 1, 1, 0, 0, 1, 0, 2, 0, 0)");
            // A impressão local da máquina do web app (SmartPOS): o id vem dos arquivos que o app guardou no seu App_Data.
            var maquina = new Global(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../030_CALVONOConsumerMobile/App_Data")).GetMachineInfo().CriarSerialHDeCPUeMAC();
            Executar("insert into CONFIGLOCAL (MAQUINAID, IMPRESSORA, COLUNASIMPRESSAO, FECHARAOIMPRIMIR, AUTOIMPRIMIRCOZINHA, QUEBRALINHAFINAL, USARNOVOCUPOM, SOMENTETEXTO) values (@p0, '', 48, 'N', 'N', 0, 'S', 'S')", maquina);
            Executar("insert into PEDIDOSENHA (CODIGO, NUMEROINICIAL, UTILIZAR) values (1, 1, 'N')");
            Executar("update CONFIGURACAO set VALOR = 'false' where PARAMETRO in ('CardapioDigitalSolicitarCadastro', 'CardapioDigitalSolicitarSenha')");
            Executar("insert into FORMASPAGAMENTO (CODIGO, DESCRICAO, ATIVO, CODIGOFISCAL, ONLINE) values (1, 'DINHEIRO', 1, 1, 0)");
            Executar("insert into FORMASPAGAMENTO (CODIGO, DESCRICAO, ATIVO, CODIGOFISCAL, ONLINE) values (3, 'CARTAO CREDITO', 1, 3, 0)");
            Executar("insert into OPERADORACARTAO (CODIGO, NOME, CODIGOFISCAL) values (1, 'VISA', 1)");
            Executar("insert into FORMAPAGAMENTOPRAZO (CODIGOFORMAPAGAMENTO, CODIGOOPERADORACARTAO, PRAZODIAS, PERCENTUALTAXA, DATAINSERT) values (3, 1, 30, 2, @p0)", agora);
            CodigoCozinha = Inserir("insert into COZINHAS (DESCRICAO, IMPRESSORA, PORTA, IP) values ('Cozinha Teste', '', '', '') returning CODIGO");
            Etiqueta = Inserir("insert into ETIQUETAS (DESCRICAO, TIPO, ORDEM) values ('Lanches', 'P', 1) returning CODIGO");
            Inserir("insert into UNIDADECOMERCIALIZACAO (CODIGO, SIGLA, DESCRICAO) values (1, 'UN', 'Unidade') returning CODIGO");
            CodigoDetalhe = ProdutoComDetalhe(Produto, 10, 1);
            CodigoProduto = Inserir("select CODIGOPRODUTO from PRODUTODETALHE where CODIGO = @p0", CodigoDetalhe);
            var detalheCombo = ProdutoComDetalhe("Combo Teste", 6, 4);
            CodigoCombo = Inserir("select CODIGOPRODUTO from PRODUTODETALHE where CODIGO = @p0", detalheCombo);
            var lanche = Inserir("insert into COMBOITEM (CODIGOPRODUTODETALHE, NOME, OBRIGATORIO, DATAINSERT) values (@p0, 'Lanche', true, @p1) returning CODIGO", detalheCombo, agora);
            Executar("insert into COMBOITEMOPCAO (CODIGOCOMBOITEM, CODIGOPRODUTODETALHE, PRECONOCOMBO, QUANTIDADE, DATAINSERT) values (@p0, @p1, 6, 1, @p2)", lanche, CodigoDetalhe, agora);
            CodigoPedido = Inserir("insert into PEDIDOS (DATAABERTURA, NUMERO, VALORENTREGA, TAG, CONTASOLICITADA, IMPRESSAOSOLICITADA, QUANTIDADEPESSOAS, CODIGOPEDIDOORIGEM, VALORTOTALITENS, VALORTOTAL) values (@p0, @p1, 0, 'D', 'N', 'N', 1, 1, 10, 10) returning CODIGO", agora, MesaAberta);
            CodigoItem = Inserir("insert into ITENSPEDIDO (CODIGOPEDIDO, CODIGOPRODUTO, CODIGOPRODUTODETALHE, NOMEPRODUTO, QUANTIDADE, VALORUNITARIO, VALORITEM, VALORTOTAL, DETALHES, IMPRESSO, PRECOCUSTO, JUNCAOMESA, DATAHORACADASTRO, CODIGOITEMPEDIDOTIPO, CODIGOPEDIDOORIGEM) "
                + "values (@p0, @p1, @p2, @p3, 1, 10, 10, 10, '', 'N', 4, 'N', @p4, 1, 1) returning CODIGO", CodigoPedido, CodigoProduto, CodigoDetalhe, Produto, agora);
        }

        /// <summary>Produto (de custo 4, na etiqueta e cozinha do banco) com o seu detalhe (TpBanco.Detalhe); devolve o CODIGO do detalhe.</summary>
        public int ProdutoComDetalhe(string nome, decimal preco, int tipo)
        {
            var produto = Inserir("insert into PRODUTOS (CODIGOUNIDADECOMERCIAL, COMANDAMOBILE, CARDAPIODIGITAL, MELDANIA, CODIGOETIQUETA, NOME, PRECOVENDA, PRECOCUSTO, ESTOQUEMINIMO, ESTOQUEATUAL, ESTOQUECONTROLADO, DESCONTINUADO, ITEMCOZINHA, CODIGOCOZINHA, ISENTOTAXASERVICO, UTILIZANFCE, USACONFIGICMS, PERSONALIZAVEL, ORDEM, CODIGOPRODUTOTIPO) "
                + "values (1, 'S', 'S', 'N', @p0, @p1, @p2, 4, 0, 0, 'N', 'N', 'S', @p3, 'N', 0, 0, false, 1, @p4) returning CODIGO", Etiqueta, nome, preco, CodigoCozinha, tipo);
            return new TpBanco(Conexao).Detalhe(produto, preco);
        }

        /// <summary>SQL parametrizado no banco do web app (o mesmo leitor dos testes dos serviços).</summary>
        public void Executar(string sql, params object[] valores) => new TpBanco(Conexao).Ler(sql, valores);

        /// <summary>Primeira coluna da primeira linha (o CODIGO do RETURNING, ou de uma consulta).</summary>
        public int Inserir(string sql, params object[] valores) => new TpBanco(Conexao).Inserir(sql, valores);

        public object Ler(string sql, params object[] valores) => new TpBanco(Conexao).Ler(sql, valores);

        /// <summary>Um navegador: cookies próprios, sem seguir redirecionamentos.</summary>
        public static HttpClient Navegador() => new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("CONSUMER_WEB_URL") ?? "http://127.0.0.1:8080")
        };

        /// <summary>Os campos de um formulário, em pares nome, valor.</summary>
        public static FormUrlEncodedContent Form(params string[] pares)
        {
            var campos = new Dictionary<string, string>();
            for (int i = 0; i < pares.Length; i += 2)
                campos[pares[i]] = pares[i + 1];
            return new FormUrlEncodedContent(campos);
        }

        /// <summary>Envia o formulário da página (com o seu token anti-forgery) e os campos dados.</summary>
        public static async Task<HttpResponseMessage> EnviarFormulario(HttpClient web, string pagina, string acao, Dictionary<string, string> campos)
        {
            var html = await web.GetStringAsync(pagina);
            campos["__RequestVerificationToken"] = Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            return await web.PostAsync(acao, new FormUrlEncodedContent(campos));
        }

        /// <summary>Navegador com o garçom logado (Comanda/Account/Login dá os papéis da Comanda, Monitor e SmartDelivery).</summary>
        public static async Task<HttpClient> Equipe()
        {
            var web = Navegador();
            var r = await EnviarFormulario(web, "/Comanda/Account/Login", "/Comanda/Account/Login",
                new Dictionary<string, string> { ["Login"] = Login, ["Password"] = Senha });
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            return web;
        }
    }

    [CollectionDefinition("WebApp")]
    public class WebAppCollection : ICollectionFixture<WebAppFixture> { }
}
