namespace Consumer.Resources.Mobile.Comanda.Controllers {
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
    public class HomeControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HomeControllerRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Mobile.Comanda.Controllers.HomeControllerRes", typeof(HomeControllerRes).Assembly);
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
        
        public static string AbrirSeuCaixa {
            get {
                return ResourceManager.GetString("AbrirSeuCaixa", resourceCulture);
            }
        }
        
        public static string AguardandoEntrega {
            get {
                return ResourceManager.GetString("AguardandoEntrega", resourceCulture);
            }
        }
        
        public static string AvisoDesat {
            get {
                return ResourceManager.GetString("AvisoDesat", resourceCulture);
            }
        }
        
        public static string ErroLocalizarOPedido {
            get {
                return ResourceManager.GetString("ErroLocalizarOPedido", resourceCulture);
            }
        }
        
        public static string GarcomAtendeu {
            get {
                return ResourceManager.GetString("GarcomAtendeu", resourceCulture);
            }
        }
        
        public static string InformeChavePIX {
            get {
                return ResourceManager.GetString("InformeChavePIX", resourceCulture);
            }
        }
        
        public static string InformeIdentificacaoPIX {
            get {
                return ResourceManager.GetString("InformeIdentificacaoPIX", resourceCulture);
            }
        }
        
        public static string InformeNumeroAutorizacaoCartao {
            get {
                return ResourceManager.GetString("InformeNumeroAutorizacaoCartao", resourceCulture);
            }
        }
        
        public static string IniciouAtend {
            get {
                return ResourceManager.GetString("IniciouAtend", resourceCulture);
            }
        }
        
        public static string MesaAguardando {
            get {
                return ResourceManager.GetString("MesaAguardando", resourceCulture);
            }
        }
        
        public static string NaoHaMesas {
            get {
                return ResourceManager.GetString("NaoHaMesas", resourceCulture);
            }
        }
        
        public static string NSU {
            get {
                return ResourceManager.GetString("NSU", resourceCulture);
            }
        }
        
        public static string NumeroAutorizacao {
            get {
                return ResourceManager.GetString("NumeroAutorizacao", resourceCulture);
            }
        }
        
        public static string PagamentoEstornado {
            get {
                return ResourceManager.GetString("PagamentoEstornado", resourceCulture);
            }
        }
        
        public static string PedidoFechado {
            get {
                return ResourceManager.GetString("PedidoFechado", resourceCulture);
            }
        }
        
        public static string PedidoJaFechado {
            get {
                return ResourceManager.GetString("PedidoJaFechado", resourceCulture);
            }
        }
        
        public static string PedidoReaberto {
            get {
                return ResourceManager.GetString("PedidoReaberto", resourceCulture);
            }
        }
        
        public static string SelecioneOperadora {
            get {
                return ResourceManager.GetString("SelecioneOperadora", resourceCulture);
            }
        }
        
        public static string SelecionePOS {
            get {
                return ResourceManager.GetString("SelecionePOS", resourceCulture);
            }
        }
        
        public static string ValorExcede {
            get {
                return ResourceManager.GetString("ValorExcede", resourceCulture);
            }
        }
        
        public static string ValorMaiorZero {
            get {
                return ResourceManager.GetString("ValorMaiorZero", resourceCulture);
            }
        }
        
        public static string ValorMinimoPixOnline {
            get {
                return ResourceManager.GetString("ValorMinimoPixOnline", resourceCulture);
            }
        }
        
        public static string ValorRestante {
            get {
                return ResourceManager.GetString("ValorRestante", resourceCulture);
            }
        }
    }
}
