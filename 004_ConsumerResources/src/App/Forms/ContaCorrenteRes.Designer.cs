namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute novamente o ResGen
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ContaCorrenteRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ContaCorrenteRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.ContaCorrenteRes", typeof(ContaCorrenteRes).Assembly);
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
        
        public static string AbrirCaixa {
            get {
                return ResourceManager.GetString("AbrirCaixa", resourceCulture);
            }
        }
        
        public static string ArquivoExcel {
            get {
                return ResourceManager.GetString("ArquivoExcel", resourceCulture);
            }
        }
        
        public static string ArquivoExcel1 {
            get {
                return ResourceManager.GetString("ArquivoExcel1", resourceCulture);
            }
        }
        
        public static string CaixaFechado {
            get {
                return ResourceManager.GetString("CaixaFechado", resourceCulture);
            }
        }
        
        public static string CaixaFechadoOutroPC {
            get {
                return ResourceManager.GetString("CaixaFechadoOutroPC", resourceCulture);
            }
        }
        
        public static string Cliente {
            get {
                return ResourceManager.GetString("Cliente", resourceCulture);
            }
        }
        
        public static string CONTACORRENTEDOCLIENTE {
            get {
                return ResourceManager.GetString("CONTACORRENTEDOCLIENTE", resourceCulture);
            }
        }
        
        public static string ExtratoFiado {
            get {
                return ResourceManager.GetString("ExtratoFiado", resourceCulture);
            }
        }
        
        public static string LancEstornado {
            get {
                return ResourceManager.GetString("LancEstornado", resourceCulture);
            }
        }
        
        public static string ListaFiado {
            get {
                return ResourceManager.GetString("ListaFiado", resourceCulture);
            }
        }
        
        public static string Ocultar {
            get {
                return ResourceManager.GetString("Ocultar", resourceCulture);
            }
        }
        
        public static string Opcoes {
            get {
                return ResourceManager.GetString("Opcoes", resourceCulture);
            }
        }
    }
}
