using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Cardapio.Controllers {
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
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Cardapio.Controllers.PedidoControllerRes", typeof(PedidoControllerRes).Assembly);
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

        public static string ContaFechamento {
            get {
                return ResourceManager.GetString("ContaFechamento", resourceCulture);
            }
        }

        public static string ErroEnviarPedido {
            get {
                return ResourceManager.GetString("ErroEnviarPedido", resourceCulture);
            }
        }

        public static string ItensIndisp {
            get {
                return ResourceManager.GetString("ItensIndisp", resourceCulture);
            }
        }

        public static string PedidoEnviado {
            get {
                return ResourceManager.GetString("PedidoEnviado", resourceCulture);
            }
        }

        public static string SenhaInvalida {
            get {
                return ResourceManager.GetString("SenhaInvalida", resourceCulture);
            }
        }
    }
}
