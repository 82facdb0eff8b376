using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class ProdutoPartialViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal ProdutoPartialViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.ProdutoPartialViewModelRes", typeof(ProdutoPartialViewModelRes).Assembly);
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

        public static string CodigoCategoria {
            get {
                return ResourceManager.GetString("CodigoCategoria", resourceCulture);
            }
        }

        public static string CodigoProduto {
            get {
                return ResourceManager.GetString("CodigoProduto", resourceCulture);
            }
        }

        public static string DescricaoProduto {
            get {
                return ResourceManager.GetString("DescricaoProduto", resourceCulture);
            }
        }

        public static string EstoqueControlado {
            get {
                return ResourceManager.GetString("EstoqueControlado", resourceCulture);
            }
        }

        public static string HasWizard {
            get {
                return ResourceManager.GetString("HasWizard", resourceCulture);
            }
        }

        public static string Indisponivel {
            get {
                return ResourceManager.GetString("Indisponivel", resourceCulture);
            }
        }

        public static string IsCombo {
            get {
                return ResourceManager.GetString("IsCombo", resourceCulture);
            }
        }

        public static string NomeCategoria {
            get {
                return ResourceManager.GetString("NomeCategoria", resourceCulture);
            }
        }

        public static string NomeProduto {
            get {
                return ResourceManager.GetString("NomeProduto", resourceCulture);
            }
        }

        public static string Personalizavel {
            get {
                return ResourceManager.GetString("Personalizavel", resourceCulture);
            }
        }

        public static string PorKgOuLt {
            get {
                return ResourceManager.GetString("PorKgOuLt", resourceCulture);
            }
        }

        public static string PrecoCusto {
            get {
                return ResourceManager.GetString("PrecoCusto", resourceCulture);
            }
        }

        public static string PrecoVenda {
            get {
                return ResourceManager.GetString("PrecoVenda", resourceCulture);
            }
        }

        public static string PrecoVendaFormatado {
            get {
                return ResourceManager.GetString("PrecoVendaFormatado", resourceCulture);
            }
        }

        public static string QtdEstoque {
            get {
                return ResourceManager.GetString("QtdEstoque", resourceCulture);
            }
        }

        public static string UnidadeComercializacao {
            get {
                return ResourceManager.GetString("UnidadeComercializacao", resourceCulture);
            }
        }
    }
}
