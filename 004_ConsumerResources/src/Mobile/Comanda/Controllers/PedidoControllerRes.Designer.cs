using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda.Controllers {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class PedidoControllerRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal PedidoControllerRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.Controllers.PedidoControllerRes", typeof(PedidoControllerRes).Assembly);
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

        public static string ComboAdd {
            get {
                return ResourceManager.GetString("ComboAdd", resourceCulture);
            }
        }

        public static string ErroAddPedido {
            get {
                return ResourceManager.GetString("ErroAddPedido", resourceCulture);
            }
        }

        public static string ErroEnviarPedido {
            get {
                return ResourceManager.GetString("ErroEnviarPedido", resourceCulture);
            }
        }

        public static string ItemAcrescido {
            get {
                return ResourceManager.GetString("ItemAcrescido", resourceCulture);
            }
        }

        public static string ItensIndisp {
            get {
                return ResourceManager.GetString("ItensIndisp", resourceCulture);
            }
        }

        public static string NaoCombo {
            get {
                return ResourceManager.GetString("NaoCombo", resourceCulture);
            }
        }

        public static string OutrosQr {
            get {
                return ResourceManager.GetString("OutrosQr", resourceCulture);
            }
        }

        public static string ParteDiferente {
            get {
                return ResourceManager.GetString("ParteDiferente", resourceCulture);
            }
        }

        public static string PedidoEnviado {
            get {
                return ResourceManager.GetString("PedidoEnviado", resourceCulture);
            }
        }

        public static string Principal {
            get {
                return ResourceManager.GetString("Principal", resourceCulture);
            }
        }

        public static string QtdePartesMax {
            get {
                return ResourceManager.GetString("QtdePartesMax", resourceCulture);
            }
        }

        public static string SelecioneTamanho {
            get {
                return ResourceManager.GetString("SelecioneTamanho", resourceCulture);
            }
        }
    }
}
