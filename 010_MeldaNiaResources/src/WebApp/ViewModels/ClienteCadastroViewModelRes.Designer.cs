namespace MeldaNia.Resources.WebApp.ViewModels {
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
    public class ClienteCadastroViewModelRes {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ClienteCadastroViewModelRes() {
        }
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaNia.Resources.WebApp.ViewModels.ClienteCadastroViewModelRes", typeof(ClienteCadastroViewModelRes).Assembly);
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
        public static string DataNascimentoAbertura {
            get {
                return ResourceManager.GetString("DataNascimentoAbertura", resourceCulture);
            }
        }
        public static string DocumentoPrincipal {
            get {
                return ResourceManager.GetString("DocumentoPrincipal", resourceCulture);
            }
        }
        public static string DocumentoSecundario {
            get {
                return ResourceManager.GetString("DocumentoSecundario", resourceCulture);
            }
        }
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        public static string InformeTelefone {
            get {
                return ResourceManager.GetString("InformeTelefone", resourceCulture);
            }
        }
        public static string Nome {
            get {
                return ResourceManager.GetString("Nome", resourceCulture);
            }
        }
        public static string NomeContato {
            get {
                return ResourceManager.GetString("NomeContato", resourceCulture);
            }
        }
        public static string Observacao {
            get {
                return ResourceManager.GetString("Observacao", resourceCulture);
            }
        }
        public static string RazaoSocialSobrenome {
            get {
                return ResourceManager.GetString("RazaoSocialSobrenome", resourceCulture);
            }
        }
        public static string Senha {
            get {
                return ResourceManager.GetString("Senha", resourceCulture);
            }
        }
        public static string Telefone01 {
            get {
                return ResourceManager.GetString("Telefone01", resourceCulture);
            }
        }
        public static string Telefone02 {
            get {
                return ResourceManager.GetString("Telefone02", resourceCulture);
            }
        }
        public static string Telefone03 {
            get {
                return ResourceManager.GetString("Telefone03", resourceCulture);
            }
        }
    }
}
