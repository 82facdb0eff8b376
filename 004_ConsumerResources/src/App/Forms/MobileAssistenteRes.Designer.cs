namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MobileAssistenteRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MobileAssistenteRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.MobileAssistenteRes", typeof(MobileAssistenteRes).Assembly);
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
        
        public static string AguardeFinalizacao {
            get {
                return ResourceManager.GetString("AguardeFinalizacao", resourceCulture);
            }
        }
        
        public static string Atencao {
            get {
                return ResourceManager.GetString("Atencao", resourceCulture);
            }
        }
        
        public static string Atencao1 {
            get {
                return ResourceManager.GetString("Atencao1", resourceCulture);
            }
        }
        
        public static string CertezaSair {
            get {
                return ResourceManager.GetString("CertezaSair", resourceCulture);
            }
        }
        
        public static string Compatibilidade {
            get {
                return ResourceManager.GetString("Compatibilidade", resourceCulture);
            }
        }
        
        public static string FalhaString {
            get {
                return ResourceManager.GetString("FalhaString", resourceCulture);
            }
        }
        
        public static string FalhaVerificarVersao {
            get {
                return ResourceManager.GetString("FalhaVerificarVersao", resourceCulture);
            }
        }
        
        public static string FinalizadaSucesso {
            get {
                return ResourceManager.GetString("FinalizadaSucesso", resourceCulture);
            }
        }
        
        public static string InstalacaoFinalizada {
            get {
                return ResourceManager.GetString("InstalacaoFinalizada", resourceCulture);
            }
        }
        
        public static string InstaladoSucesso {
            get {
                return ResourceManager.GetString("InstaladoSucesso", resourceCulture);
            }
        }
        
        public static string SistemaOperacional {
            get {
                return ResourceManager.GetString("SistemaOperacional", resourceCulture);
            }
        }
        
        public static string StringConexao {
            get {
                return ResourceManager.GetString("StringConexao", resourceCulture);
            }
        }
        
        public static string VerificarInstalacao {
            get {
                return ResourceManager.GetString("VerificarInstalacao", resourceCulture);
            }
        }
        
        public static string VersaoInstalada {
            get {
                return ResourceManager.GetString("VersaoInstalada", resourceCulture);
            }
        }
    }
}
