using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ContatoServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ContatoServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.ContatoServiceRes", typeof(ContatoServiceRes).Assembly);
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

        public static string EntregadorDesvinculadoComSucesso {
            get {
                return ResourceManager.GetString("EntregadorDesvinculadoComSucesso", resourceCulture);
            }
        }

        public static string EntregadorNaoLocalizado {
            get {
                return ResourceManager.GetString("EntregadorNaoLocalizado", resourceCulture);
            }
        }

        public static string EntregadorNaoPossuiDocumentoValido {
            get {
                return ResourceManager.GetString("EntregadorNaoPossuiDocumentoValido", resourceCulture);
            }
        }

        public static string EntregadorNaoSincronizado {
            get {
                return ResourceManager.GetString("EntregadorNaoSincronizado", resourceCulture);
            }
        }

        public static string EntregadorSalvoComSucesso {
            get {
                return ResourceManager.GetString("EntregadorSalvoComSucesso", resourceCulture);
            }
        }

        public static string OcorreuErroAoSelecionarEntregador {
            get {
                return ResourceManager.GetString("OcorreuErroAoSelecionarEntregador", resourceCulture);
            }
        }
    }
}
