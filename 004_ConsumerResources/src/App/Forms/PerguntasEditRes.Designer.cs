namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PerguntasEditRes {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PerguntasEditRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.PerguntasEditRes", typeof(PerguntasEditRes).Assembly);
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

        public static string AdicionaMultiplos {
            get {
                return ResourceManager.GetString("AdicionaMultiplos", resourceCulture);
            }
        }

        public static string AteXUnidades {
            get {
                return ResourceManager.GetString("AteXUnidades", resourceCulture);
            }
        }

        public static string DesejaRemover {
            get {
                return ResourceManager.GetString("DesejaRemover", resourceCulture);
            }
        }

        public static string DeXAteYUnidades {
            get {
                return ResourceManager.GetString("DeXAteYUnidades", resourceCulture);
            }
        }

        public static string HaProdutoVinculado {
            get {
                return ResourceManager.GetString("HaProdutoVinculado", resourceCulture);
            }
        }

        public static string Invalido {
            get {
                return ResourceManager.GetString("Invalido", resourceCulture);
            }
        }

        public static string OpcaoRemovidaSucesso {
            get {
                return ResourceManager.GetString("OpcaoRemovidaSucesso", resourceCulture);
            }
        }

        public static string PerguntaSemResposta {
            get {
                return ResourceManager.GetString("PerguntaSemResposta", resourceCulture);
            }
        }

        public static string SelecioneUmTipoDeResposta {
            get {
                return ResourceManager.GetString("SelecioneUmTipoDeResposta", resourceCulture);
            }
        }

        public static string UmaUnidade {
            get {
                return ResourceManager.GetString("UmaUnidade", resourceCulture);
            }
        }

        public static string XUnidades {
            get {
                return ResourceManager.GetString("XUnidades", resourceCulture);
            }
        }
    }
}
