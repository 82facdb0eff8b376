using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class WizardPerguntaViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal WizardPerguntaViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.WizardPerguntaViewModelRes", typeof(WizardPerguntaViewModelRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string CodigoPergunta {
            get {
                return ResourceManager.GetString("CodigoPergunta", resourceCulture);
            }
        }

        public static string ColorHex {
            get {
                return ResourceManager.GetString("ColorHex", resourceCulture);
            }
        }

        public static string Descricao {
            get {
                return ResourceManager.GetString("Descricao", resourceCulture);
            }
        }

        public static string Instrucao {
            get {
                return ResourceManager.GetString("Instrucao", resourceCulture);
            }
        }

        public static string Opcoes {
            get {
                return ResourceManager.GetString("Opcoes", resourceCulture);
            }
        }

        public static string OpcoesEscolhidas {
            get {
                return ResourceManager.GetString("OpcoesEscolhidas", resourceCulture);
            }
        }

        public static string QtdItensMax {
            get {
                return ResourceManager.GetString("QtdItensMax", resourceCulture);
            }
        }

        public static string QtdItensMin {
            get {
                return ResourceManager.GetString("QtdItensMin", resourceCulture);
            }
        }

        public static string QtdRespostaMax {
            get {
                return ResourceManager.GetString("QtdRespostaMax", resourceCulture);
            }
        }

        public static string QtdRespostaMin {
            get {
                return ResourceManager.GetString("QtdRespostaMin", resourceCulture);
            }
        }

        public static string TipoResposta {
            get {
                return ResourceManager.GetString("TipoResposta", resourceCulture);
            }
        }
    }
}
