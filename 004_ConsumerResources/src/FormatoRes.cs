using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class FormatoRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal FormatoRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.FormatoRes", typeof(FormatoRes).Assembly);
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

        public static string Agora {
            get {
                return ResourceManager.GetString("Agora", resourceCulture);
            }
        }

        public static string Cep {
            get {
                return ResourceManager.GetString("Cep", resourceCulture);
            }
        }

        public static string CnpjSigla {
            get {
                return ResourceManager.GetString("CnpjSigla", resourceCulture);
            }
        }
        public static string CnpjTamanho {
            get {
                return ResourceManager.GetString("CnpjTamanho", resourceCulture);
            }
        }
        public static string CpfSigla {
            get {
                return ResourceManager.GetString("CpfSigla", resourceCulture);
            }
        }

        public static string CpfTamanho {
            get {
                return ResourceManager.GetString("CpfTamanho", resourceCulture);
            }
        }

        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }

        public static string DataHora {
            get {
                return ResourceManager.GetString("DataHora", resourceCulture);
            }
        }

        public static string DataHora2 {
            get {
                return ResourceManager.GetString("DataHora2", resourceCulture);
            }
        }

        public static string MoedaSimbolo {
            get {
                return ResourceManager.GetString("MoedaSimbolo", resourceCulture);
            }
        }
        public static string ValorCasasDecimais {
            get {
                return ResourceManager.GetString("ValorCasasDecimais", resourceCulture);
            }
        }

        public static string ValorDecimal {
            get {
                return ResourceManager.GetString("ValorDecimal", resourceCulture);
            }
        }
    }
}
