namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Esta classe foi criada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PedidoOuItemExclusaoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PedidoOuItemExclusaoRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.PedidoOuItemExclusaoRes", typeof(PedidoOuItemExclusaoRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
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
        
        public static string AvisarCozinhaCancelamento {
            get {
                return ResourceManager.GetString("AvisarCozinhaCancelamento", resourceCulture);
            }
        }
        
        public static string ConfirmaExclusaoNaoAdmin {
            get {
                return ResourceManager.GetString("ConfirmaExclusaoNaoAdmin", resourceCulture);
            }
        }
        
        public static string ConfirmaExclusaoPagamentoItens {
            get {
                return ResourceManager.GetString("ConfirmaExclusaoPagamentoItens", resourceCulture);
            }
        }
        
        public static string ConfirmaExclusaoPagamentoItensNaoAdmin {
            get {
                return ResourceManager.GetString("ConfirmaExclusaoPagamentoItensNaoAdmin", resourceCulture);
            }
        }
        
        public static string ConfirmaExclusaoPagamentos {
            get {
                return ResourceManager.GetString("ConfirmaExclusaoPagamentos", resourceCulture);
            }
        }
        
        public static string DesejaExcluirItem {
            get {
                return ResourceManager.GetString("DesejaExcluirItem", resourceCulture);
            }
        }
        
        public static string DesejaExcluirPedido {
            get {
                return ResourceManager.GetString("DesejaExcluirPedido", resourceCulture);
            }
        }
        
        public static string ExcluirItem {
            get {
                return ResourceManager.GetString("ExcluirItem", resourceCulture);
            }
        }
        
        public static string ExcluirItemTecla {
            get {
                return ResourceManager.GetString("ExcluirItemTecla", resourceCulture);
            }
        }
        
        public static string ExcluirPedido {
            get {
                return ResourceManager.GetString("ExcluirPedido", resourceCulture);
            }
        }
        
        public static string ExcluirPedidoTecla {
            get {
                return ResourceManager.GetString("ExcluirPedidoTecla", resourceCulture);
            }
        }
        
        public static string ItemCancelado {
            get {
                return ResourceManager.GetString("ItemCancelado", resourceCulture);
            }
        }
        
        public static string NumeroPedido {
            get {
                return ResourceManager.GetString("NumeroPedido", resourceCulture);
            }
        }
        
        public static string PedidoCancelado {
            get {
                return ResourceManager.GetString("PedidoCancelado", resourceCulture);
            }
        }
        
        public static string Qtd {
            get {
                return ResourceManager.GetString("Qtd", resourceCulture);
            }
        }
    }
}
