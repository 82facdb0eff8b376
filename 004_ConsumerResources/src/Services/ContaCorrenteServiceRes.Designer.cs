using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ContaCorrenteServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ContaCorrenteServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.ContaCorrenteServiceRes", typeof(ContaCorrenteServiceRes).Assembly);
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

        public static string ContaCorrenteNaoLocalizado {
            get {
                return ResourceManager.GetString("ContaCorrenteNaoLocalizado", resourceCulture);
            }
        }

        public static string EstornoContaCorrente {
            get {
                return ResourceManager.GetString("EstornoContaCorrente", resourceCulture);
            }
        }

        public static string EstornoContaCorrentePeloPedido {
            get {
                return ResourceManager.GetString("EstornoContaCorrentePeloPedido", resourceCulture);
            }
        }

        public static string ExistemItensDaContaCorrenteJaForamEstornados {
            get {
                return ResourceManager.GetString("ExistemItensDaContaCorrenteJaForamEstornados", resourceCulture);
            }
        }

        public static string FiadoContaCorrente {
            get {
                return ResourceManager.GetString("FiadoContaCorrente", resourceCulture);
            }
        }

        public static string ImpossivelEstornarEsteLancamento {
            get {
                return ResourceManager.GetString("ImpossivelEstornarEsteLancamento", resourceCulture);
            }
        }

        public static string ObsLancamento {
            get {
                return ResourceManager.GetString("ObsLancamento", resourceCulture);
            }
        }
    }
}
