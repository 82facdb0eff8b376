using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ValidadorNotaFiscalServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ValidadorNotaFiscalServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.ValidadorNotaFiscalServiceRes", typeof(ValidadorNotaFiscalServiceRes).Assembly);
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

        public static string PagamentoCartaoSemOperadora {
            get {
                return ResourceManager.GetString("PagamentoCartaoSemOperadora", resourceCulture);
            }
        }
    }
}
