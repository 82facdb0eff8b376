/*
 * Checks the text layout of printed receipts. Each test builds a summary object and hands it to a
 * receipt class through an IServiceFactory whose services are transparent proxies that answer by
 * method name. It then runs Iniciar and MontarCupom, renders the receipt with GerenciadorConteudo
 * and compares the resulting lines. The proxies let a test decide what every service call returns
 * without implementing the interfaces. The last test drives
 * ImpressaoServiceFactory.CriarCupomSettings through the same proxies to check how the configured
 * column count is adjusted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using CALVONO.Common;
using Consumer.CommonObjects.Responses;
using Consumer.Impressao;
using Consumer.Impressao.Services;
using Consumer.ImpressaoConteudo.Textos;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;
using Xunit;

namespace Consumer.Tests.ImpressaoServices
{
    public class CupomTextoTests
    {
        /// <summary>Answers every call of interface T with responder(method name).</summary>
        class Fake : RealProxy
        {
            /// <summary>
            /// Maps a called method's name to its return value; arguments are ignored, so every
            /// overload and every argument set of one name gets the same answer.
            /// </summary>
            readonly Func<string, object> responder;
            Fake(Type t, Func<string, object> responder) : base(t) { this.responder = responder; }
            /// <summary>
            /// A transparent proxy can only be cast to T when T is an interface or a
            /// MarshalByRefObject, so Criar is used with interfaces here.
            /// </summary>
            public static T Criar<T>(Func<string, object> responder) => (T)new Fake(typeof(T), responder).GetTransparentProxy();
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Returns the responder's value with no out arguments; that value has to be
                // assignable to the called method's return type, or the call fails in the caller.
                return new ReturnMessage(responder(call.MethodName), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Only CriarVendaHubService and CriarResumoCupomService are answered, and any other
        /// factory method returns null. The hub service answers every call with a false
        /// SingleResponse&lt;bool?&gt;, while the summary service answers through the test's own
        /// responder.
        /// </summary>
        static IServiceFactory Factory(Func<string, object> resumo) => Fake.Criar<IServiceFactory>(m =>
            m == "CriarVendaHubService" ? Fake.Criar<IVendaHubService>(_ => new SingleResponse<bool?>(false))
            : m == "CriarResumoCupomService" ? Fake.Criar<Consumer.ServiceAbstractions.Services.Resumos.IResumoCupomService>(resumo)
            : null);

        /// <summary>
        /// With Largura and ColunasImpressao at 74, the account test still expects no line longer
        /// than 42 characters.
        /// </summary>
        static CupomSettings Settings() => new CupomSettings
        {
            Largura = 74, MaxColunasTabela = 3, ImpressaoLocal = new ImpressaoLocalConfig { ColunasImpressao = 74 }
        };

        static string[] Renderizar(ICupom cupom)
        {
            // ConteudoTexto is set before Executar, which writes the receipt into it.
            var gc = new GerenciadorConteudo(cupom) { ConteudoTexto = new ConteudoImpressaoTexto() };
            gc.Executar();
            // "\r\n" is listed before "\n" so a CRLF pair makes one break instead of an extra
            // empty line, and StringSplitOptions.None keeps blank lines, which the courier test
            // expects at both ends.
            return gc.ConteudoTexto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        /// <summary>
        /// ValorItem and ValorTotal are both quantity times unit price, for example 2 × 8.5 = 17,
        /// printed as 17,00.
        /// </summary>
        static ImpressaoPedidoItem Item(string nome, decimal qtd, decimal unitario) => new ImpressaoPedidoItem
        {
            Nome = nome, Quantidade = qtd, ValorUnitario = unitario, ValorItem = qtd * unitario, ValorTotal = qtd * unitario
        };

        [Fact]
        public void ContaDoCliente_ItensComPrecoAlinhadoADireitaETotais_Em42Colunas()
        {
            // pt-BR makes decimals print with a comma, as in 8,50; the thread culture stays
            // changed after the test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var resumo = new ResumoContaInfo(new DateTime(2024, 3, 5, 14, 30, 0))
            {
                VersaoSistema = new Version(3, 2),
                Estabelecimento = new ImpressaoEstabelecimento { Nome = "Bar do Ze", Telefone = "1133334444" },
                Pedido = new ImpressaoPedido
                {
                    TipoEnum = PedidosTipo.MesasComandas, AbertoEm = new DateTime(2024, 3, 5, 14, 0, 0), SenhaOuNumero = "15",
                    ValorItens = 42.5m, TotalServico = 4.25m, Total = 46.75m
                },
                Itens = new[] { Item("Cerveja", 2, 8.5m), Item("Picanha acebolada com farofa e vinagrete", 1, 25.5m) },
                Financeiro = new ImpressaoFinanceiro(),
                ExibeComplementos = true
            };
            // The summary responder ignores the method name, so every summary call returns the
            // same resumo.
            var cupom = new CupomContaV2(Factory(_ => new SingleResponse<ResumoContaInfo>(resumo)), Settings());
            // Iniciar runs before MontarCupom, which takes the order number 15 and the account
            // parameters.
            cupom.Iniciar();
            cupom.MontarCupom(15, ImpressaoServiceFactory.CriarContaParam());

            var linhas = Renderizar(cupom);

            // The receipts break lines with "\r\n" also where Environment.NewLine is "\n".
            Assert.All(linhas, l => Assert.True(l.Length <= 42 && !l.Contains("\r"), l));
            // 42 is the 35-character text column plus the 7-character price column used in the
            // padded lines below.
            Assert.Contains(new string('-', 42), linhas);
            Assert.Contains("Descrição (Unitário)".PadRight(35) + "  Total", linhas);
            Assert.Contains("2 Cerveja (8,50)".PadRight(35) + "  17,00", linhas);
            // A description longer than the text columns wraps; the price stays on its first line.
            var i = Array.IndexOf(linhas, "1 Picanha acebolada com farofa e vi" + "  25,50");
            Assert.True(i > 0);
            Assert.Equal("nagrete (25,50)", linhas[i + 1].TrimEnd());
            Assert.Contains("Total:".PadRight(35) + "  42,50", linhas);
            // The price is right-aligned in its 7 columns, so 4,25 gets three leading spaces.
            Assert.Contains("+ Total Serviço:".PadRight(35) + "   4,25", linhas);
            // 42,50 of items plus 4,25 of service gives the 46,75 to pay.
            Assert.Contains("= TOTAL A PAGAR:".PadRight(35) + "  46,75", linhas);
        }

        [Fact]
        public void CupomDoEntregador_ItemComComplementoEFilho()
        {
            var pizza = Item("Pizza", 1, 40m);
            pizza.Complementos.Add(new ImpressaoPedidoItemFilho { Nome = "Borda catupiry", Quantidade = 1, ValorTotal = 5m });
            pizza.Complementos.Add(new ImpressaoPedidoItemFilho { Nome = "Cebola", Quantidade = 0 });
            pizza.Filhos.Add(Item("Refrigerante", 1, 6m));
            var resumo = new ResumoEntregadorInfo(DateTime.Now) { Itens = new[] { pizza } };
            var cupom = new CupomEntregadorV2(Factory(_ => new SingleResponse<ResumoEntregadorInfo>(resumo)), Settings());
            cupom.Iniciar();
            cupom.MontarCupom(15);

            var linhas = Renderizar(cupom).Select(l => l.TrimEnd()).ToArray();

            // The complement with quantity 0 (Cebola) is not printed, the one with quantity 1 gets
            // a plus and no quantity, the child item is indented two spaces, and each printed line
            // ends with a semicolon.
            Assert.Equal(new[] { "", "1 Pizza;", "+ Borda catupiry;", "  1 Refrigerante;", "" }, linhas);
        }

        [Fact]
        public void CriarCupomSettings_LarguraAbaixoDaMinimaSobeParaAMinima()
        {
            var local = new ImpressaoLocalConfig { MaquinaID = "M1", ColunasImpressao = 40 };
            // Every factory method returns the same configuration service, which answers
            // RetornarConfigImpressao with an ImpressaoConfig that has ResumirTotalItens set, and
            // any other call with the local config of 40 columns.
            var factory = Fake.Criar<IServiceFactory>(_ => Fake.Criar<IConfiguracaoService>(m => m == "RetornarConfigImpressao"
                ? new SingleResponse<ImpressaoConfig>(new ImpressaoConfig { ResumirTotalItens = true })
                : (object)new SingleResponse<ImpressaoLocalConfig>(local)));

            var settings = ImpressaoServiceFactory.CriarCupomSettings(factory, "M1");

            // The 40 configured columns are below the minimum, so Largura is raised to
            // CupomInfos.LarguraMinima, and the table gets 2 columns.
            Assert.Equal(CupomInfos.LarguraMinima, settings.Largura);
            Assert.Equal(2, settings.MaxColunasTabela);
        }
    }
}
