using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda.Controllers {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class MonitorControllerRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal MonitorControllerRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.Controllers.MonitorControllerRes", typeof(MonitorControllerRes).Assembly);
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

        public static string Entregue {
            get {
                return ResourceManager.GetString("Entregue", resourceCulture);
            }
        }

        public static string ItensSucesso {
            get {
                return ResourceManager.GetString("ItensSucesso", resourceCulture);
            }
        }

        public static string Pronto {
            get {
                return ResourceManager.GetString("Pronto", resourceCulture);
            }
        }

        public static string ProntoEntregue {
            get {
                return ResourceManager.GetString("ProntoEntregue", resourceCulture);
            }
        }
    }
}
