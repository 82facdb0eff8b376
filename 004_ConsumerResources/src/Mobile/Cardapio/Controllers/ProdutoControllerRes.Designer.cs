using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Cardapio.Controllers {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ProdutoControllerRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ProdutoControllerRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Cardapio.Controllers.ProdutoControllerRes", typeof(ProdutoControllerRes).Assembly);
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

        public static string ErroCombo {
            get {
                return ResourceManager.GetString("ErroCombo", resourceCulture);
            }
        }

        public static string QtdePartesMax {
            get {
                return ResourceManager.GetString("QtdePartesMax", resourceCulture);
            }
        }
    }
}
