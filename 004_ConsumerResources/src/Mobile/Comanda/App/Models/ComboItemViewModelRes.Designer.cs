using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda.App.Models {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ComboItemViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ComboItemViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.App.Models.ComboItemViewModelRes", typeof(ComboItemViewModelRes).Assembly);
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

        public static string ComboItemCodigo {
            get {
                return ResourceManager.GetString("ComboItemCodigo", resourceCulture);
            }
        }

        public static string ComboItemIndex {
            get {
                return ResourceManager.GetString("ComboItemIndex", resourceCulture);
            }
        }

        public static string ObservacoesAdicionais {
            get {
                return ResourceManager.GetString("ObservacoesAdicionais", resourceCulture);
            }
        }

        public static string Produto {
            get {
                return ResourceManager.GetString("Produto", resourceCulture);
            }
        }

        public static string SelectedComplementos {
            get {
                return ResourceManager.GetString("SelectedComplementos", resourceCulture);
            }
        }

        public static string SelectedObservacoes {
            get {
                return ResourceManager.GetString("SelectedObservacoes", resourceCulture);
            }
        }

        public static string TodasObservacoes {
            get {
                return ResourceManager.GetString("TodasObservacoes", resourceCulture);
            }
        }

        public static string TodosComplementos {
            get {
                return ResourceManager.GetString("TodosComplementos", resourceCulture);
            }
        }
    }
}
