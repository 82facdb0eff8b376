using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class GeralRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal GeralRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.GeralRes", typeof(GeralRes).Assembly);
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

        public static string Comanda {
            get {
                return ResourceManager.GetString("Comanda", resourceCulture);
            }
        }

        public static string ErroComunicacaoBD {
            get {
                return ResourceManager.GetString("ErroComunicacaoBD", resourceCulture);
            }
        }

        public static string ErroComunicacaoBDSuporte {
            get {
                return ResourceManager.GetString("ErroComunicacaoBDSuporte", resourceCulture);
            }
        }

        public static string Mesa {
            get {
                return ResourceManager.GetString("Mesa", resourceCulture);
            }
        }
    }
}
