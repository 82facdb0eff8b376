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
    public class DetailsRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DetailsRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Mobile.Comanda.Views.Home.DetailsRes", typeof(DetailsRes).Assembly);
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
        
        public static string AdicionarItens {
            get {
                return ResourceManager.GetString("AdicionarItens", resourceCulture);
            }
        }
        
        public static string Cliente {
            get {
                return ResourceManager.GetString("Cliente", resourceCulture);
            }
        }
        
        public static string Desconto {
            get {
                return ResourceManager.GetString("Desconto", resourceCulture);
            }
        }
        
        public static string FaltaPagar {
            get {
                return ResourceManager.GetString("FaltaPagar", resourceCulture);
            }
        }
        
        public static string Fechar {
            get {
                return ResourceManager.GetString("Fechar", resourceCulture);
            }
        }
        
        public static string Mesa {
            get {
                return ResourceManager.GetString("Mesa", resourceCulture);
            }
        }
        
        public static string Mesas {
            get {
                return ResourceManager.GetString("Mesas", resourceCulture);
            }
        }
        
        public static string NenhumItemEnviado {
            get {
                return ResourceManager.GetString("NenhumItemEnviado", resourceCulture);
            }
        }
        
        public static string Novo {
            get {
                return ResourceManager.GetString("Novo", resourceCulture);
            }
        }
        
        public static string Observacoes {
            get {
                return ResourceManager.GetString("Observacoes", resourceCulture);
            }
        }
        
        public static string Pagar {
            get {
                return ResourceManager.GetString("Pagar", resourceCulture);
            }
        }
        
        public static string PagarConta {
            get {
                return ResourceManager.GetString("PagarConta", resourceCulture);
            }
        }
        
        public static string PedirConta {
            get {
                return ResourceManager.GetString("PedirConta", resourceCulture);
            }
        }
        
        public static string QtdPessoas {
            get {
                return ResourceManager.GetString("QtdPessoas", resourceCulture);
            }
        }
        
        public static string Reabrir {
            get {
                return ResourceManager.GetString("Reabrir", resourceCulture);
            }
        }
        
        public static string ReabrirConta {
            get {
                return ResourceManager.GetString("ReabrirConta", resourceCulture);
            }
        }
        
        public static string SenhaCardapioQr {
            get {
                return ResourceManager.GetString("SenhaCardapioQr", resourceCulture);
            }
        }
        
        public static string Subtotal {
            get {
                return ResourceManager.GetString("Subtotal", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TotalIva {
            get {
                return ResourceManager.GetString("TotalIva", resourceCulture);
            }
        }
        
        public static string TotalServico {
            get {
                return ResourceManager.GetString("TotalServico", resourceCulture);
            }
        }
        
        public static string ValorPago {
            get {
                return ResourceManager.GetString("ValorPago", resourceCulture);
            }
        }
        
        public static string Voltar {
            get {
                return ResourceManager.GetString("Voltar", resourceCulture);
            }
        }
    }
}
