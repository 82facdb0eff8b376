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
    public class ProduzirRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProduzirRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Mobile.Comanda.Views.Monitor.ProduzirRes", typeof(ProduzirRes).Assembly);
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
        
        public static string LimparTodaCozinha {
            get {
                return ResourceManager.GetString("LimparTodaCozinha", resourceCulture);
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
        
        public static string LimparTudoTodasCozinhas {
            get {
                return ResourceManager.GetString("LimparTudoTodasCozinhas", resourceCulture);
            }
        }
        
        public static string MonitorDe {
            get {
                return ResourceManager.GetString("MonitorDe", resourceCulture);
            }
        }
        
        public static string NaoDefinido {
            get {
                return ResourceManager.GetString("NaoDefinido", resourceCulture);
            }
        }
        
        public static string ProdutosPara {
            get {
                return ResourceManager.GetString("ProdutosPara", resourceCulture);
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
