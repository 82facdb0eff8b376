namespace Consumer.Resources.Mobile.Cardapio.Controllers {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class WizardControllerRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WizardControllerRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Mobile.Cardapio.Controllers.WizardControllerRes", typeof(WizardControllerRes).Assembly);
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

        public static string ApenasUmaOpc {
            get {
                return ResourceManager.GetString("ApenasUmaOpc", resourceCulture);
            }
        }

        public static string ApenasUmItem {
            get {
                return ResourceManager.GetString("ApenasUmItem", resourceCulture);
            }
        }

        public static string ErroAddPedido {
            get {
                return ResourceManager.GetString("ErroAddPedido", resourceCulture);
            }
        }

        public static string MinItem {
            get {
                return ResourceManager.GetString("MinItem", resourceCulture);
            }
        }

        public static string MinOpcao {
            get {
                return ResourceManager.GetString("MinOpcao", resourceCulture);
            }
        }

        public static string PerguntaNaoEncontrada {
            get {
                return ResourceManager.GetString("PerguntaNaoEncontrada", resourceCulture);
            }
        }

        public static string ProdutoNaoEncontrado {
            get {
                return ResourceManager.GetString("ProdutoNaoEncontrado", resourceCulture);
            }
        }

        public static string SemPerg {
            get {
                return ResourceManager.GetString("SemPerg", resourceCulture);
            }
        }

        public static string SemWizard {
            get {
                return ResourceManager.GetString("SemWizard", resourceCulture);
            }
        }

        public static string ValidarPerg {
            get {
                return ResourceManager.GetString("ValidarPerg", resourceCulture);
            }
        }

        public static string ValidarPergunta {
            get {
                return ResourceManager.GetString("ValidarPergunta", resourceCulture);
            }
        }
    }
}
