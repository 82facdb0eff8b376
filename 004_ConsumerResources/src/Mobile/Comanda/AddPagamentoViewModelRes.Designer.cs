using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.Comanda {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class AddPagamentoViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal AddPagamentoViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.Comanda.AddPagamentoViewModelRes", typeof(AddPagamentoViewModelRes).Assembly);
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

        public static string CodigoFormaPagto {
            get {
                return ResourceManager.GetString("CodigoFormaPagto", resourceCulture);
            }
        }

        public static string CodigoOperadoraCartao {
            get {
                return ResourceManager.GetString("CodigoOperadoraCartao", resourceCulture);
            }
        }

        public static string CodigoPOS {
            get {
                return ResourceManager.GetString("CodigoPOS", resourceCulture);
            }
        }

        public static string CodigoPedido {
            get {
                return ResourceManager.GetString("CodigoPedido", resourceCulture);
            }
        }

        public static string DescricaoFormaPagto {
            get {
                return ResourceManager.GetString("DescricaoFormaPagto", resourceCulture);
            }
        }

        public static string NsuTransacao {
            get {
                return ResourceManager.GetString("NsuTransacao", resourceCulture);
            }
        }

        public static string NumeroAutorizacaoCartao {
            get {
                return ResourceManager.GetString("NumeroAutorizacaoCartao", resourceCulture);
            }
        }

        public static string QtdPessoas {
            get {
                return ResourceManager.GetString("QtdPessoas", resourceCulture);
            }
        }

        public static string ValorPorPessoa {
            get {
                return ResourceManager.GetString("ValorPorPessoa", resourceCulture);
            }
        }

        public static string ValorRecebido {
            get {
                return ResourceManager.GetString("ValorRecebido", resourceCulture);
            }
        }

        public static string ValorRestante {
            get {
                return ResourceManager.GetString("ValorRestante", resourceCulture);
            }
        }

        public static string ValorTotal {
            get {
                return ResourceManager.GetString("ValorTotal", resourceCulture);
            }
        }
    }
}
