using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class PadraoRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal PadraoRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.PadraoRes", typeof(PadraoRes).Assembly);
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

        public static string ErroAoExcluir {
            get {
                return ResourceManager.GetString("ErroAoExcluir", resourceCulture);
            }
        }

        public static string ErroAoListar {
            get {
                return ResourceManager.GetString("ErroAoListar", resourceCulture);
            }
        }

        public static string ErroAoPesquisar {
            get {
                return ResourceManager.GetString("ErroAoPesquisar", resourceCulture);
            }
        }

        public static string ErroAoSalvar {
            get {
                return ResourceManager.GetString("ErroAoSalvar", resourceCulture);
            }
        }

        public static string ErroAoSelecionar {
            get {
                return ResourceManager.GetString("ErroAoSelecionar", resourceCulture);
            }
        }

        public static string ErroAoSelecionarX {
            get {
                return ResourceManager.GetString("ErroAoSelecionarX", resourceCulture);
            }
        }

        public static string ExcluidoComSucesso {
            get {
                return ResourceManager.GetString("ExcluidoComSucesso", resourceCulture);
            }
        }

        public static string NaoLocalizado {
            get {
                return ResourceManager.GetString("NaoLocalizado", resourceCulture);
            }
        }

        public static string OperacaoRealizadaSucesso {
            get {
                return ResourceManager.GetString("OperacaoRealizadaSucesso", resourceCulture);
            }
        }

        public static string SalvoComSucesso {
            get {
                return ResourceManager.GetString("SalvoComSucesso", resourceCulture);
            }
        }

        public static string SalvoComSucessoInfo {
            get {
                return ResourceManager.GetString("SalvoComSucessoInfo", resourceCulture);
            }
        }
    }
}
