using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class PagamentosViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal PagamentosViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.PagamentosViewModelRes", typeof(PagamentosViewModelRes).Assembly);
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

        public static string Codigo {
            get {
                return ResourceManager.GetString("Codigo", resourceCulture);
            }
        }

        public static string CodigoPedido {
            get {
                return ResourceManager.GetString("CodigoPedido", resourceCulture);
            }
        }

        public static string DocumentoEmissaoFiscal {
            get {
                return ResourceManager.GetString("DocumentoEmissaoFiscal", resourceCulture);
            }
        }

        public static string FiscalAtivo {
            get {
                return ResourceManager.GetString("FiscalAtivo", resourceCulture);
            }
        }

        public static string FormaPagamentoOperadoraCartao {
            get {
                return ResourceManager.GetString("FormaPagamentoOperadoraCartao", resourceCulture);
            }
        }

        public static string HabilitarFechamentoPedido {
            get {
                return ResourceManager.GetString("HabilitarFechamentoPedido", resourceCulture);
            }
        }

        public static string NumeroMesa {
            get {
                return ResourceManager.GetString("NumeroMesa", resourceCulture);
            }
        }

        public static string Observacao {
            get {
                return ResourceManager.GetString("Observacao", resourceCulture);
            }
        }

        public static string Pagamentos {
            get {
                return ResourceManager.GetString("Pagamentos", resourceCulture);
            }
        }

        public static string TipoDocumentoEmissaoFiscal {
            get {
                return ResourceManager.GetString("TipoDocumentoEmissaoFiscal", resourceCulture);
            }
        }

        public static string Valor {
            get {
                return ResourceManager.GetString("Valor", resourceCulture);
            }
        }

        public static string ValorDesconto {
            get {
                return ResourceManager.GetString("ValorDesconto", resourceCulture);
            }
        }

        public static string ValorRestantePagar {
            get {
                return ResourceManager.GetString("ValorRestantePagar", resourceCulture);
            }
        }

        public static string ValorTotalItens {
            get {
                return ResourceManager.GetString("ValorTotalItens", resourceCulture);
            }
        }

        public static string ValorTotalIva {
            get {
                return ResourceManager.GetString("ValorTotalIva", resourceCulture);
            }
        }

        public static string ValorTotalPagar {
            get {
                return ResourceManager.GetString("ValorTotalPagar", resourceCulture);
            }
        }

        public static string ValorTotalPago {
            get {
                return ResourceManager.GetString("ValorTotalPago", resourceCulture);
            }
        }

        public static string ValorTotalServico {
            get {
                return ResourceManager.GetString("ValorTotalServico", resourceCulture);
            }
        }
    }
}
