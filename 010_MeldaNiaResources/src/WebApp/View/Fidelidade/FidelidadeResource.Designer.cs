#pragma warning disable 1591

namespace MeldaNia.Resources.WebApp.View.Fidelidade {
    
    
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
    public class FidelidadeResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FidelidadeResource() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaNia.Resources.WebApp.View.Fidelidade.FidelidadeResource", typeof(FidelidadeResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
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
        
        public static string NaoHaProgramaFidelidadeAtivo {
            get {
                return ResourceManager.GetString("NaoHaProgramaFidelidadeAtivo", resourceCulture);
            }
        }
        
        public static string Palavra_Detalhes_Pedido {
            get {
                return ResourceManager.GetString("Palavra_Detalhes_Pedido", resourceCulture);
            }
        }
        
        public static string Palavra_Historico {
            get {
                return ResourceManager.GetString("Palavra_Historico", resourceCulture);
            }
        }
        
        public static string Palavra_Preencher_automatico {
            get {
                return ResourceManager.GetString("Palavra_Preencher_automatico", resourceCulture);
            }
        }
        
        public static string Palavra_Selecionar {
            get {
                return ResourceManager.GetString("Palavra_Selecionar", resourceCulture);
            }
        }
        
        public static string Palavra_Seu_saldo_de {
            get {
                return ResourceManager.GetString("Palavra_Seu_saldo_de", resourceCulture);
            }
        }
        
        public static string Palavra_Utilize_seu {
            get {
                return ResourceManager.GetString("Palavra_Utilize_seu", resourceCulture);
            }
        }
        
        public static string Produtos_participantes_geram {
            get {
                return ResourceManager.GetString("Produtos_participantes_geram", resourceCulture);
            }
        }
        
        public static string Resgar_Premios {
            get {
                return ResourceManager.GetString("Resgar_Premios", resourceCulture);
            }
        }
        
        public static string Resgate_por {
            get {
                return ResourceManager.GetString("Resgate_por", resourceCulture);
            }
        }
        
        public static string Saldo_Campanha {
            get {
                return ResourceManager.GetString("Saldo_Campanha", resourceCulture);
            }
        }
        
        public static string Saldo_Cashback {
            get {
                return ResourceManager.GetString("Saldo_Cashback", resourceCulture);
            }
        }
        
        public static string Seu_saldo_campanha {
            get {
                return ResourceManager.GetString("Seu_saldo_campanha", resourceCulture);
            }
        }
        
        public static string Trocar_Pontos {
            get {
                return ResourceManager.GetString("Trocar_Pontos", resourceCulture);
            }
        }
        
        public static string Utilizar_como_desconto {
            get {
                return ResourceManager.GetString("Utilizar_como_desconto", resourceCulture);
            }
        }
        
        public static string Ver_Produtos_Participantes {
            get {
                return ResourceManager.GetString("Ver_Produtos_Participantes", resourceCulture);
            }
        }
        
        public static string VoltarParaCardapio {
            get {
                return ResourceManager.GetString("VoltarParaCardapio", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
