namespace Consumer.Resources.Services {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // StronglyTypedResourceBuilder gerou automaticamente esta classe
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BackupSerivceRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BackupSerivceRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Services.BackupSerivceRes", typeof(BackupSerivceRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        public static string ContaDropboxDesvinculada {
            get {
                return ResourceManager.GetString("ContaDropboxDesvinculada", resourceCulture);
            }
        }
        
        public static string ContaGoogleDesvinculada {
            get {
                return ResourceManager.GetString("ContaGoogleDesvinculada", resourceCulture);
            }
        }
        
        public static string DropBoxConfigurado {
            get {
                return ResourceManager.GetString("DropBoxConfigurado", resourceCulture);
            }
        }
        
        public static string DropBoxNaoConfigurado {
            get {
                return ResourceManager.GetString("DropBoxNaoConfigurado", resourceCulture);
            }
        }
        
        public static string ErroAoDesvincularContaDoDropBox {
            get {
                return ResourceManager.GetString("ErroAoDesvincularContaDoDropBox", resourceCulture);
            }
        }
        
        public static string ErroAoDesvincularContaGoogle {
            get {
                return ResourceManager.GetString("ErroAoDesvincularContaGoogle", resourceCulture);
            }
        }
        
        public static string ErroAoVerificarConfiguracaoDropBox {
            get {
                return ResourceManager.GetString("ErroAoVerificarConfiguracaoDropBox", resourceCulture);
            }
        }
        
        public static string ErroAoVerificarConfiguracaoGoogle {
            get {
                return ResourceManager.GetString("ErroAoVerificarConfiguracaoGoogle", resourceCulture);
            }
        }
        
        public static string GoogleConfigurado {
            get {
                return ResourceManager.GetString("GoogleConfigurado", resourceCulture);
            }
        }
        
        public static string GoogleNaoConfigurado {
            get {
                return ResourceManager.GetString("GoogleNaoConfigurado", resourceCulture);
            }
        }
        
        public static string ValorAtualizado {
            get {
                return ResourceManager.GetString("ValorAtualizado", resourceCulture);
            }
        }
    }
}
