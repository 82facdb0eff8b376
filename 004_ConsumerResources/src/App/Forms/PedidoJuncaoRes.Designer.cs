using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.App.Forms {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class PedidoJuncaoRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal PedidoJuncaoRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.App.Forms.PedidoJuncaoRes", typeof(PedidoJuncaoRes).Assembly);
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

        public static string JuncaoRealizadaSucesso {
            get {
                return ResourceManager.GetString("JuncaoRealizadaSucesso", resourceCulture);
            }
        }

        public static string NaoHaPedidosJuntar {
            get {
                return ResourceManager.GetString("NaoHaPedidosJuntar", resourceCulture);
            }
        }

        public static string NumeroMesaComandaDestinoInvalido {
            get {
                return ResourceManager.GetString("NumeroMesaComandaDestinoInvalido", resourceCulture);
            }
        }

        public static string PedidoExcluidoMotivo {
            get {
                return ResourceManager.GetString("PedidoExcluidoMotivo", resourceCulture);
            }
        }
    }
}
