using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class PagamentoServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal PagamentoServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.PagamentoServiceRes", typeof(PagamentoServiceRes).Assembly);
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

        public static string ImpossivelAprovarPagamentoPrevisto {
            get {
                return ResourceManager.GetString("ImpossivelAprovarPagamentoPrevisto", resourceCulture);
            }
        }

        public static string PagamentoAdicionadoComSucesso {
            get {
                return ResourceManager.GetString("PagamentoAdicionadoComSucesso", resourceCulture);
            }
        }

        public static string PagamentoPrevistoAdicionadoComSucesso {
            get {
                return ResourceManager.GetString("PagamentoPrevistoAdicionadoComSucesso", resourceCulture);
            }
        }

        public static string PagamentoPrevistoAprovadoComSucesso {
            get {
                return ResourceManager.GetString("PagamentoPrevistoAprovadoComSucesso", resourceCulture);
            }
        }

        public static string PagamentoPrevistoRemovidoComSucesso {
            get {
                return ResourceManager.GetString("PagamentoPrevistoRemovidoComSucesso", resourceCulture);
            }
        }

        public static string SeNecessarioAdicionarMaisPagamentos {
            get {
                return ResourceManager.GetString("SeNecessarioAdicionarMaisPagamentos", resourceCulture);
            }
        }
    }
}
