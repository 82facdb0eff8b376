using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ProdutoDetalheViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ProdutoDetalheViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.ProdutoDetalheViewModelRes", typeof(ProdutoDetalheViewModelRes).Assembly);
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

        public static string CodigoProduto {
            get {
                return ResourceManager.GetString("CodigoProduto", resourceCulture);
            }
        }

        public static string CodigoProdutoDetalhe {
            get {
                return ResourceManager.GetString("CodigoProdutoDetalhe", resourceCulture);
            }
        }

        public static string Descricao {
            get {
                return ResourceManager.GetString("Descricao", resourceCulture);
            }
        }

        public static string Nome {
            get {
                return ResourceManager.GetString("Nome", resourceCulture);
            }
        }

        public static string Perguntas {
            get {
                return ResourceManager.GetString("Perguntas", resourceCulture);
            }
        }

        public static string QtdMaximaPartes {
            get {
                return ResourceManager.GetString("QtdMaximaPartes", resourceCulture);
            }
        }

        public static string SelectedPartes {
            get {
                return ResourceManager.GetString("SelectedPartes", resourceCulture);
            }
        }

        public static string TodasPartes {
            get {
                return ResourceManager.GetString("TodasPartes", resourceCulture);
            }
        }

        public static string UrlImage {
            get {
                return ResourceManager.GetString("UrlImage", resourceCulture);
            }
        }
    }
}
