using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class PedidoDetailsViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal PedidoDetailsViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.PedidoDetailsViewModelRes", typeof(PedidoDetailsViewModelRes).Assembly);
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

        public static string Pagamentos {
            get {
                return ResourceManager.GetString("Pagamentos", resourceCulture);
            }
        }

        public static string Pedido {
            get {
                return ResourceManager.GetString("Pedido", resourceCulture);
            }
        }
    }
}
