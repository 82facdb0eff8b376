using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class TefOrchestratorServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal TefOrchestratorServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.TefOrchestratorServiceRes", typeof(TefOrchestratorServiceRes).Assembly);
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

        public static string ErroAoVerificarEstacao {
            get {
                return ResourceManager.GetString("ErroAoVerificarEstacao", resourceCulture);
            }
        }

        public static string ErroAoVerificarMeioPagamento {
            get {
                return ResourceManager.GetString("ErroAoVerificarMeioPagamento", resourceCulture);
            }
        }

        public static string EstacaoHabilitadaPontoCaptura {
            get {
                return ResourceManager.GetString("EstacaoHabilitadaPontoCaptura", resourceCulture);
            }
        }

        public static string EstacaoNaoHabilitada {
            get {
                return ResourceManager.GetString("EstacaoNaoHabilitada", resourceCulture);
            }
        }

        public static string EstacaoNaoLocalizada {
            get {
                return ResourceManager.GetString("EstacaoNaoLocalizada", resourceCulture);
            }
        }

        public static string IntegracaomTefDesabilitada {
            get {
                return ResourceManager.GetString("IntegracaomTefDesabilitada", resourceCulture);
            }
        }
    }
}
