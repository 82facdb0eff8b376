namespace MeldaNia.Resources.WebApp.View.Cardapio {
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
    public class CardapioResource {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CardapioResource() {
        }
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaNia.Resources.WebApp.View.Cardapio.CardapioResource", typeof(CardapioResource).Assembly);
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
        public static string Cardapio_Consumo_no_local {
            get {
                return ResourceManager.GetString("Cardapio_Consumo_no_local", resourceCulture);
            }
        }
        public static string Cardapio_Fechado {
            get {
                return ResourceManager.GetString("Cardapio_Fechado", resourceCulture);
            }
        }
        public static string Cardapio_Ligar_Estabelecimento {
            get {
                return ResourceManager.GetString("Cardapio_Ligar_Estabelecimento", resourceCulture);
            }
        }
        public static string Cardapio_Nenhum_item_encontrado {
            get {
                return ResourceManager.GetString("Cardapio_Nenhum_item_encontrado", resourceCulture);
            }
        }
        public static string Cardapio_Observacoes_e_Complementos {
            get {
                return ResourceManager.GetString("Cardapio_Observacoes_e_Complementos", resourceCulture);
            }
        }
        public static string Cardapio_Pagamento_Entrega {
            get {
                return ResourceManager.GetString("Cardapio_Pagamento_Entrega", resourceCulture);
            }
        }
        public static string Cardapio_Pagamento_pelo {
            get {
                return ResourceManager.GetString("Cardapio_Pagamento_pelo", resourceCulture);
            }
        }
        public static string Cardapio_Pedido_Minimo {
            get {
                return ResourceManager.GetString("Cardapio_Pedido_Minimo", resourceCulture);
            }
        }
        public static string Cardapio_Pedir_via {
            get {
                return ResourceManager.GetString("Cardapio_Pedir_via", resourceCulture);
            }
        }
        public static string Cardapio_Ver_Carrinho {
            get {
                return ResourceManager.GetString("Cardapio_Ver_Carrinho", resourceCulture);
            }
        }
        public static string Palavra_Aberto_Agora {
            get {
                return ResourceManager.GetString("Palavra_Aberto_Agora", resourceCulture);
            }
        }
        public static string Palavra_app {
            get {
                return ResourceManager.GetString("Palavra_app", resourceCulture);
            }
        }
        public static string Palavra_Cardapio {
            get {
                return ResourceManager.GetString("Palavra_Cardapio", resourceCulture);
            }
        }
        public static string Palavra_Fechar {
            get {
                return ResourceManager.GetString("Palavra_Fechar", resourceCulture);
            }
        }
        public static string Palavra_Opcional {
            get {
                return ResourceManager.GetString("Palavra_Opcional", resourceCulture);
            }
        }
        public static string Palavra_site {
            get {
                return ResourceManager.GetString("Palavra_site", resourceCulture);
            }
        }
    }
}
