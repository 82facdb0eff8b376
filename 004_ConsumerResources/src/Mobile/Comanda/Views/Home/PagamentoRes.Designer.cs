namespace Consumer.Resources.Mobile.Comanda.Views.Home {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PagamentoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PagamentoRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Mobile.Comanda.Views.Home.PagamentoRes", typeof(PagamentoRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos, usando essa classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AdicionarPagamento {
            get {
                return ResourceManager.GetString("AdicionarPagamento", resourceCulture);
            }
        }
        
        public static string Cancelar {
            get {
                return ResourceManager.GetString("Cancelar", resourceCulture);
            }
        }
        
        public static string CartaoCredito {
            get {
                return ResourceManager.GetString("CartaoCredito", resourceCulture);
            }
        }
        
        public static string CartaoDebito {
            get {
                return ResourceManager.GetString("CartaoDebito", resourceCulture);
            }
        }
        
        public static string Cheque {
            get {
                return ResourceManager.GetString("Cheque", resourceCulture);
            }
        }
        
        public static string CNPJ {
            get {
                return ResourceManager.GetString("CNPJ", resourceCulture);
            }
        }
        
        public static string ConfirmaEstornoPagamento {
            get {
                return ResourceManager.GetString("ConfirmaEstornoPagamento", resourceCulture);
            }
        }
        
        public static string Confirmar {
            get {
                return ResourceManager.GetString("Confirmar", resourceCulture);
            }
        }
        
        public static string CPF {
            get {
                return ResourceManager.GetString("CPF", resourceCulture);
            }
        }
        
        public static string Credito {
            get {
                return ResourceManager.GetString("Credito", resourceCulture);
            }
        }
        
        public static string DadosEmissaoFiscal {
            get {
                return ResourceManager.GetString("DadosEmissaoFiscal", resourceCulture);
            }
        }
        
        public static string Debito {
            get {
                return ResourceManager.GetString("Debito", resourceCulture);
            }
        }
        
        public static string Desconto {
            get {
                return ResourceManager.GetString("Desconto", resourceCulture);
            }
        }
        
        public static string Dinheiro {
            get {
                return ResourceManager.GetString("Dinheiro", resourceCulture);
            }
        }
        
        public static string EstornarExcluirPagamento {
            get {
                return ResourceManager.GetString("EstornarExcluirPagamento", resourceCulture);
            }
        }
        
        public static string Estrangeiro {
            get {
                return ResourceManager.GetString("Estrangeiro", resourceCulture);
            }
        }
        
        public static string FaltaPagar {
            get {
                return ResourceManager.GetString("FaltaPagar", resourceCulture);
            }
        }
        
        public static string Finalizar {
            get {
                return ResourceManager.GetString("Finalizar", resourceCulture);
            }
        }
        
        public static string FinalizarMesa {
            get {
                return ResourceManager.GetString("FinalizarMesa", resourceCulture);
            }
        }
        
        public static string NaoHaPag {
            get {
                return ResourceManager.GetString("NaoHaPag", resourceCulture);
            }
        }
        
        public static string PagarPedido {
            get {
                return ResourceManager.GetString("PagarPedido", resourceCulture);
            }
        }
        
        public static string Pix {
            get {
                return ResourceManager.GetString("Pix", resourceCulture);
            }
        }
        
        public static string PixOnline {
            get {
                return ResourceManager.GetString("PixOnline", resourceCulture);
            }
        }
        
        public static string Sim {
            get {
                return ResourceManager.GetString("Sim", resourceCulture);
            }
        }
        
        public static string TotalItens {
            get {
                return ResourceManager.GetString("TotalItens", resourceCulture);
            }
        }
        
        public static string TotalIva {
            get {
                return ResourceManager.GetString("TotalIva", resourceCulture);
            }
        }
        
        public static string TotalPagar {
            get {
                return ResourceManager.GetString("TotalPagar", resourceCulture);
            }
        }
        
        public static string TotalPago {
            get {
                return ResourceManager.GetString("TotalPago", resourceCulture);
            }
        }
        
        public static string TotalServico {
            get {
                return ResourceManager.GetString("TotalServico", resourceCulture);
            }
        }
        
        public static string ValeAlim {
            get {
                return ResourceManager.GetString("ValeAlim", resourceCulture);
            }
        }
        
        public static string ValeAlimentacao {
            get {
                return ResourceManager.GetString("ValeAlimentacao", resourceCulture);
            }
        }
        
        public static string ValeRef {
            get {
                return ResourceManager.GetString("ValeRef", resourceCulture);
            }
        }
        
        public static string Voltar {
            get {
                return ResourceManager.GetString("Voltar", resourceCulture);
            }
        }
    }
}
