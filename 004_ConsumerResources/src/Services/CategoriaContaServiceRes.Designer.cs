using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class CategoriaContaServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal CategoriaContaServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.CategoriaContaServiceRes", typeof(CategoriaContaServiceRes).Assembly);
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

        public static string CategoriaPossuiContas {
            get {
                return ResourceManager.GetString("CategoriaPossuiContas", resourceCulture);
            }
        }

        public static string CategoriaPossuiFilhos {
            get {
                return ResourceManager.GetString("CategoriaPossuiFilhos", resourceCulture);
            }
        }

        public static string CategoriaVinculadaPossuiContas {
            get {
                return ResourceManager.GetString("CategoriaVinculadaPossuiContas", resourceCulture);
            }
        }

        public static string NaoPermitidoExcluirCategoriaSelecionada {
            get {
                return ResourceManager.GetString("NaoPermitidoExcluirCategoriaSelecionada", resourceCulture);
            }
        }
    }
}
