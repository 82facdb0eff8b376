using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ProdutoServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ProdutoServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.ProdutoServiceRes", typeof(ProdutoServiceRes).Assembly);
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

        public static string OcorreramXErrosNaOperacao {
            get {
                return ResourceManager.GetString("OcorreramXErrosNaOperacao", resourceCulture);
            }
        }

        public static string OrdemAtualizadaComSucesso {
            get {
                return ResourceManager.GetString("OrdemAtualizadaComSucesso", resourceCulture);
            }
        }
    }
}
