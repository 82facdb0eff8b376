namespace Consumer.Resources.Mobile.Comanda.Views.Monitor {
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
    public class ProduzirPorPedidoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProduzirPorPedidoRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Mobile.Comanda.Views.Monitor.ProduzirPorPedidoRes", typeof(ProduzirPorPedidoRes).Assembly);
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
        
        public static string ClienteIra {
            get {
                return ResourceManager.GetString("ClienteIra", resourceCulture);
            }
        }
        
        public static string Entregue {
            get {
                return ResourceManager.GetString("Entregue", resourceCulture);
            }
        }
        
        public static string GrupoEntrega {
            get {
                return ResourceManager.GetString("GrupoEntrega", resourceCulture);
            }
        }
        
        public static string ItensPendentesHoras {
            get {
                return ResourceManager.GetString("ItensPendentesHoras", resourceCulture);
            }
        }
        
        public static string LimparTodasCozinhas {
            get {
                return ResourceManager.GetString("LimparTodasCozinhas", resourceCulture);
            }
        }
        
        public static string LimparTodosDessaCozinha {
            get {
                return ResourceManager.GetString("LimparTodosDessaCozinha", resourceCulture);
            }
        }
        
        public static string LimparTudo {
            get {
                return ResourceManager.GetString("LimparTudo", resourceCulture);
            }
        }
        
        public static string MesaComanda {
            get {
                return ResourceManager.GetString("MesaComanda", resourceCulture);
            }
        }
        
        public static string MobileConfigurarAvançado {
            get {
                return ResourceManager.GetString("MobileConfigurarAvançado", resourceCulture);
            }
        }
        
        public static string NaoDefinido {
            get {
                return ResourceManager.GetString("NaoDefinido", resourceCulture);
            }
        }
        
        public static string PedidosPara {
            get {
                return ResourceManager.GetString("PedidosPara", resourceCulture);
            }
        }
        
        public static string Pronto {
            get {
                return ResourceManager.GetString("Pronto", resourceCulture);
            }
        }
        
        public static string ProntoEntregue {
            get {
                return ResourceManager.GetString("ProntoEntregue", resourceCulture);
            }
        }
        
        public static string Senha {
            get {
                return ResourceManager.GetString("Senha", resourceCulture);
            }
        }
        
        public static string TodosPedidosAtendidos {
            get {
                return ResourceManager.GetString("TodosPedidosAtendidos", resourceCulture);
            }
        }
    }
}
