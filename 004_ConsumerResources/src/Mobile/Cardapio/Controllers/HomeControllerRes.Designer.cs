using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Cardapio.Controllers {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class HomeControllerRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal HomeControllerRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Cardapio.Controllers.HomeControllerRes", typeof(HomeControllerRes).Assembly);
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

        public static string AvaliacaoRegistrada {
            get {
                return ResourceManager.GetString("AvaliacaoRegistrada", resourceCulture);
            }
        }

        public static string ContaEncerrada {
            get {
                return ResourceManager.GetString("ContaEncerrada", resourceCulture);
            }
        }

        public static string ContaSolicitada {
            get {
                return ResourceManager.GetString("ContaSolicitada", resourceCulture);
            }
        }

        public static string GarcomSolicitado {
            get {
                return ResourceManager.GetString("GarcomSolicitado", resourceCulture);
            }
        }

        public static string JaRealizouAvaliacao {
            get {
                return ResourceManager.GetString("JaRealizouAvaliacao", resourceCulture);
            }
        }

        public static string PedidoNaoEncontrado {
            get {
                return ResourceManager.GetString("PedidoNaoEncontrado", resourceCulture);
            }
        }

        public static string SelecioneNota {
            get {
                return ResourceManager.GetString("SelecioneNota", resourceCulture);
            }
        }

        public static string SuaAvaliacaoRegistrada {
            get {
                return ResourceManager.GetString("SuaAvaliacaoRegistrada", resourceCulture);
            }
        }
    }
}
