using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class TefConfigServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal TefConfigServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.TefConfigServiceRes", typeof(TefConfigServiceRes).Assembly);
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

        public static string ErroAoRetornarParametroGrupo {
            get {
                return ResourceManager.GetString("ErroAoRetornarParametroGrupo", resourceCulture);
            }
        }

        public static string ErroAoRetornarValorDoParametroGrupo {
            get {
                return ResourceManager.GetString("ErroAoRetornarValorDoParametroGrupo", resourceCulture);
            }
        }

        public static string NaoExistemValoresParaSalvar {
            get {
                return ResourceManager.GetString("NaoExistemValoresParaSalvar", resourceCulture);
            }
        }

        public static string ParametroDoGrupoNaoEncontrado {
            get {
                return ResourceManager.GetString("ParametroDoGrupoNaoEncontrado", resourceCulture);
            }
        }
    }
}
