using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class SmartDeliveryServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal SmartDeliveryServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.SmartDeliveryServiceRes", typeof(SmartDeliveryServiceRes).Assembly);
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

        public static string GrupoEntregaNaoEncontrado {
            get {
                return ResourceManager.GetString("GrupoEntregaNaoEncontrado", resourceCulture);
            }
        }

        public static string ImpossivelObterConfiguracoesSmartDelivery {
            get {
                return ResourceManager.GetString("ImpossivelObterConfiguracoesSmartDelivery", resourceCulture);
            }
        }

        public static string PedidoNaoEstaAgrupado {
            get {
                return ResourceManager.GetString("PedidoNaoEstaAgrupado", resourceCulture);
            }
        }

        public static string StatusPedidoNaoPermiteAgrupamento {
            get {
                return ResourceManager.GetString("StatusPedidoNaoPermiteAgrupamento", resourceCulture);
            }
        }
    }
}
