namespace MeldaNia.Resources.WebApp.Controller.Pedido {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PedidoRes {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PedidoRes() {
        }
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaNia.Resources.WebApp.Controller.Pedido.PedidoRes", typeof(PedidoRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string AgendamentoPedidoNaoPodeSerMantido {
            get {
                return ResourceManager.GetString("AgendamentoPedidoNaoPodeSerMantido", resourceCulture);
            }
        }
        public static string AlteracaoCardapio {
            get {
                return ResourceManager.GetString("AlteracaoCardapio", resourceCulture);
            }
        }
        public static string AlteracaoClique {
            get {
                return ResourceManager.GetString("AlteracaoClique", resourceCulture);
            }
        }
        public static string ErroEquecerCartaoSalvoPaymentHub {
            get {
                return ResourceManager.GetString("ErroEquecerCartaoSalvoPaymentHub", resourceCulture);
            }
        }
        public static string ErroRecuperarCartaoSalvoPaymentHub {
            get {
                return ResourceManager.GetString("ErroRecuperarCartaoSalvoPaymentHub", resourceCulture);
            }
        }
        public static string EstornoCapturaFalhou {
            get {
                return ResourceManager.GetString("EstornoCapturaFalhou", resourceCulture);
            }
        }
        public static string ImpossivelAdicionarItem {
            get {
                return ResourceManager.GetString("ImpossivelAdicionarItem", resourceCulture);
            }
        }
        public static string ImpossivelLocalizarTaxaEntrega {
            get {
                return ResourceManager.GetString("ImpossivelLocalizarTaxaEntrega", resourceCulture);
            }
        }
        public static string ImpossivelProcessarPagamento {
            get {
                return ResourceManager.GetString("ImpossivelProcessarPagamento", resourceCulture);
            }
        }
        public static string ImpossivelReutilizarCupomDesconto {
            get {
                return ResourceManager.GetString("ImpossivelReutilizarCupomDesconto", resourceCulture);
            }
        }
        public static string ItemCardapioNaoEncontrado {
            get {
                return ResourceManager.GetString("ItemCardapioNaoEncontrado", resourceCulture);
            }
        }
        public static string NaoConseguimosProcessarSeuPagamento {
            get {
                return ResourceManager.GetString("NaoConseguimosProcessarSeuPagamento", resourceCulture);
            }
        }
        public static string NovoAgendadoPara {
            get {
                return ResourceManager.GetString("NovoAgendadoPara", resourceCulture);
            }
        }
        public static string NovoCliente {
            get {
                return ResourceManager.GetString("NovoCliente", resourceCulture);
            }
        }
        public static string NovoCpfNota {
            get {
                return ResourceManager.GetString("NovoCpfNota", resourceCulture);
            }
        }
        public static string NovoCupom {
            get {
                return ResourceManager.GetString("NovoCupom", resourceCulture);
            }
        }
        public static string NovoDesconto {
            get {
                return ResourceManager.GetString("NovoDesconto", resourceCulture);
            }
        }
        public static string NovoEndereco {
            get {
                return ResourceManager.GetString("NovoEndereco", resourceCulture);
            }
        }
        public static string NovoFormaPagamento {
            get {
                return ResourceManager.GetString("NovoFormaPagamento", resourceCulture);
            }
        }
        public static string NovoItens {
            get {
                return ResourceManager.GetString("NovoItens", resourceCulture);
            }
        }
        public static string NovoObservacoes {
            get {
                return ResourceManager.GetString("NovoObservacoes", resourceCulture);
            }
        }
        public static string NovoPedidoVia {
            get {
                return ResourceManager.GetString("NovoPedidoVia", resourceCulture);
            }
        }
        public static string NovoTipoEntrega {
            get {
                return ResourceManager.GetString("NovoTipoEntrega", resourceCulture);
            }
        }
        public static string NovoTroco {
            get {
                return ResourceManager.GetString("NovoTroco", resourceCulture);
            }
        }
        public static string NovoValorEntrega {
            get {
                return ResourceManager.GetString("NovoValorEntrega", resourceCulture);
            }
        }
        public static string NovoValorItens {
            get {
                return ResourceManager.GetString("NovoValorItens", resourceCulture);
            }
        }
        public static string NovoValorTotal {
            get {
                return ResourceManager.GetString("NovoValorTotal", resourceCulture);
            }
        }
        public static string OpcaoIndisponívelNoMomento {
            get {
                return ResourceManager.GetString("OpcaoIndisponívelNoMomento", resourceCulture);
            }
        }
        public static string ParaProsseguirEfetiveCadastro {
            get {
                return ResourceManager.GetString("ParaProsseguirEfetiveCadastro", resourceCulture);
            }
        }
        public static string PedidoFinalizadoAguardandoConfirmacao {
            get {
                return ResourceManager.GetString("PedidoFinalizadoAguardandoConfirmacao", resourceCulture);
            }
        }
        public static string PedidoFinalizadoPeloCliente {
            get {
                return ResourceManager.GetString("PedidoFinalizadoPeloCliente", resourceCulture);
            }
        }
        public static string PedidoX {
            get {
                return ResourceManager.GetString("PedidoX", resourceCulture);
            }
        }
        public static string ValorTrocoMaiorQuePermitido {
            get {
                return ResourceManager.GetString("ValorTrocoMaiorQuePermitido", resourceCulture);
            }
        }
    }
}
