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
    public class AddPagamentoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AddPagamentoRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Mobile.Comanda.Views.Home.AddPagamentoRes", typeof(AddPagamentoRes).Assembly);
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
        
        public static string Bandeira {
            get {
                return ResourceManager.GetString("Bandeira", resourceCulture);
            }
        }
        
        public static string ChavePIX {
            get {
                return ResourceManager.GetString("ChavePIX", resourceCulture);
            }
        }
        
        public static string CodigoPOS {
            get {
                return ResourceManager.GetString("CodigoPOS", resourceCulture);
            }
        }
        
        public static string CurrentCulture {
            get {
                return ResourceManager.GetString("CurrentCulture", resourceCulture);
            }
        }
        
        public static string Entregue {
            get {
                return ResourceManager.GetString("Entregue", resourceCulture);
            }
        }
        
        public static string Faltam {
            get {
                return ResourceManager.GetString("Faltam", resourceCulture);
            }
        }
        
        public static string Faltando {
            get {
                return ResourceManager.GetString("Faltando", resourceCulture);
            }
        }
        
        public static string GerarQrCode {
            get {
                return ResourceManager.GetString("GerarQrCode", resourceCulture);
            }
        }
        
        public static string InformeValorRecebido {
            get {
                return ResourceManager.GetString("InformeValorRecebido", resourceCulture);
            }
        }
        
        public static string Maximo {
            get {
                return ResourceManager.GetString("Maximo", resourceCulture);
            }
        }
        
        public static string MsgPixQrGerado {
            get {
                return ResourceManager.GetString("MsgPixQrGerado", resourceCulture);
            }
        }
        
        public static string NSUTransacao {
            get {
                return ResourceManager.GetString("NSUTransacao", resourceCulture);
            }
        }
        
        public static string NumeroAutorizacao {
            get {
                return ResourceManager.GetString("NumeroAutorizacao", resourceCulture);
            }
        }
        
        public static string NumeroAutorizacaoPIX {
            get {
                return ResourceManager.GetString("NumeroAutorizacaoPIX", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string Ok1 {
            get {
                return ResourceManager.GetString("Ok1", resourceCulture);
            }
        }
        
        public static string Ok2 {
            get {
                return ResourceManager.GetString("Ok2", resourceCulture);
            }
        }
        
        public static string Pessoas {
            get {
                return ResourceManager.GetString("Pessoas", resourceCulture);
            }
        }
        
        public static string PixCopiaCola {
            get {
                return ResourceManager.GetString("PixCopiaCola", resourceCulture);
            }
        }
        
        public static string PixManual {
            get {
                return ResourceManager.GetString("PixManual", resourceCulture);
            }
        }
        
        public static string PreencherAutomatico {
            get {
                return ResourceManager.GetString("PreencherAutomatico", resourceCulture);
            }
        }
        
        public static string Pronto {
            get {
                return ResourceManager.GetString("Pronto", resourceCulture);
            }
        }
        
        public static string PtBR {
            get {
                return ResourceManager.GetString("PtBR", resourceCulture);
            }
        }
        
        public static string SimboloMoeda {
            get {
                return ResourceManager.GetString("SimboloMoeda", resourceCulture);
            }
        }
        
        public static string SomarAoClicar {
            get {
                return ResourceManager.GetString("SomarAoClicar", resourceCulture);
            }
        }
        
        public static string ValorExcedeQuantia {
            get {
                return ResourceManager.GetString("ValorExcedeQuantia", resourceCulture);
            }
        }
        
        public static string ValorMaiorQueZero {
            get {
                return ResourceManager.GetString("ValorMaiorQueZero", resourceCulture);
            }
        }
        
        public static string ValorRecebido {
            get {
                return ResourceManager.GetString("ValorRecebido", resourceCulture);
            }
        }
        
        public static string ValorRecebido1 {
            get {
                return ResourceManager.GetString("ValorRecebido1", resourceCulture);
            }
        }
        
        public static string Voltar {
            get {
                return ResourceManager.GetString("Voltar", resourceCulture);
            }
        }
        
        public static string Voltar1 {
            get {
                return ResourceManager.GetString("Voltar1", resourceCulture);
            }
        }
        
        public static string Voltar2 {
            get {
                return ResourceManager.GetString("Voltar2", resourceCulture);
            }
        }
    }
}
