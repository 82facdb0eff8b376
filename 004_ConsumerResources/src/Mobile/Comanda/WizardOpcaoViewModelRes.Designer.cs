using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class WizardOpcaoViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal WizardOpcaoViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.WizardOpcaoViewModelRes", typeof(WizardOpcaoViewModelRes).Assembly);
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

        public static string CodigoOpcao {
            get {
                return ResourceManager.GetString("CodigoOpcao", resourceCulture);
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

        public static string DescricaoCupom {
            get {
                return ResourceManager.GetString("DescricaoCupom", resourceCulture);
            }
        }

        public static string PrecoFormatado {
            get {
                return ResourceManager.GetString("PrecoFormatado", resourceCulture);
            }
        }

        public static string PrecoVenda {
            get {
                return ResourceManager.GetString("PrecoVenda", resourceCulture);
            }
        }

        public static string QtdItensMax {
            get {
                return ResourceManager.GetString("QtdItensMax", resourceCulture);
            }
        }

        public static string QtdItensMin {
            get {
                return ResourceManager.GetString("QtdItensMin", resourceCulture);
            }
        }
    }
}
