using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Services {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class FidelidadeServiceRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal FidelidadeServiceRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Services.FidelidadeServiceRes", typeof(FidelidadeServiceRes).Assembly);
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

        public static string CampanhaPausada {
            get {
                return ResourceManager.GetString("CampanhaPausada", resourceCulture);
            }
        }

        public static string CancelamentoItem {
            get {
                return ResourceManager.GetString("CancelamentoItem", resourceCulture);
            }
        }

        public static string ClienteNaoSelecionado {
            get {
                return ResourceManager.GetString("ClienteNaoSelecionado", resourceCulture);
            }
        }

        public static string ErroAoPontuar {
            get {
                return ResourceManager.GetString("ErroAoPontuar", resourceCulture);
            }
        }

        public static string ErroSelecionarExtratoCampanha {
            get {
                return ResourceManager.GetString("ErroSelecionarExtratoCampanha", resourceCulture);
            }
        }

        public static string ErroVerificarItemApto {
            get {
                return ResourceManager.GetString("ErroVerificarItemApto", resourceCulture);
            }
        }

        public static string Estornado {
            get {
                return ResourceManager.GetString("Estornado", resourceCulture);
            }
        }

        public static string EstornoRealizadoSucesso {
            get {
                return ResourceManager.GetString("EstornoRealizadoSucesso", resourceCulture);
            }
        }

        public static string EstornouCashback {
            get {
                return ResourceManager.GetString("EstornouCashback", resourceCulture);
            }
        }

        public static string EstornouPontoCarimbo {
            get {
                return ResourceManager.GetString("EstornouPontoCarimbo", resourceCulture);
            }
        }

        public static string EstornouUtilizadoComoDesconto {
            get {
                return ResourceManager.GetString("EstornouUtilizadoComoDesconto", resourceCulture);
            }
        }

        public static string ImpossivelRealizarOperacoesSaldoNegativo {
            get {
                return ResourceManager.GetString("ImpossivelRealizarOperacoesSaldoNegativo", resourceCulture);
            }
        }

        public static string ItemComMaisDeUmExtrato {
            get {
                return ResourceManager.GetString("ItemComMaisDeUmExtrato", resourceCulture);
            }
        }

        public static string ItemNaoEstaCancelado {
            get {
                return ResourceManager.GetString("ItemNaoEstaCancelado", resourceCulture);
            }
        }

        public static string ItemXExcluido {
            get {
                return ResourceManager.GetString("ItemXExcluido", resourceCulture);
            }
        }

        public static string ItemXNaoEncontrado {
            get {
                return ResourceManager.GetString("ItemXNaoEncontrado", resourceCulture);
            }
        }

        public static string ItemXPassouValidacao {
            get {
                return ResourceManager.GetString("ItemXPassouValidacao", resourceCulture);
            }
        }

        public static string ItemXPertenceCombo {
            get {
                return ResourceManager.GetString("ItemXPertenceCombo", resourceCulture);
            }
        }

        public static string ItensEstornados {
            get {
                return ResourceManager.GetString("ItensEstornados", resourceCulture);
            }
        }

        public static string NaoPermitidoEstornarLancamentoDebito {
            get {
                return ResourceManager.GetString("NaoPermitidoEstornarLancamentoDebito", resourceCulture);
            }
        }

        public static string NaoPermitidoSaldoNegativo {
            get {
                return ResourceManager.GetString("NaoPermitidoSaldoNegativo", resourceCulture);
            }
        }

        public static string OcorreuErroVerificarCampanha {
            get {
                return ResourceManager.GetString("OcorreuErroVerificarCampanha", resourceCulture);
            }
        }

        public static string OperacaoIndisponivel {
            get {
                return ResourceManager.GetString("OperacaoIndisponivel", resourceCulture);
            }
        }

        public static string PedidoExcluido {
            get {
                return ResourceManager.GetString("PedidoExcluido", resourceCulture);
            }
        }

        public static string PedidoFinalizado {
            get {
                return ResourceManager.GetString("PedidoFinalizado", resourceCulture);
            }
        }

        public static string PedidoNaoEstaCancelado {
            get {
                return ResourceManager.GetString("PedidoNaoEstaCancelado", resourceCulture);
            }
        }

        public static string PedidosIntegradosOnlineNaoAptos {
            get {
                return ResourceManager.GetString("PedidosIntegradosOnlineNaoAptos", resourceCulture);
            }
        }

        public static string SaldoInconsistente {
            get {
                return ResourceManager.GetString("SaldoInconsistente", resourceCulture);
            }
        }

        public static string SaldoInconsistenteParaEstorno {
            get {
                return ResourceManager.GetString("SaldoInconsistenteParaEstorno", resourceCulture);
            }
        }

        public static string UtilizouCashback {
            get {
                return ResourceManager.GetString("UtilizouCashback", resourceCulture);
            }
        }
    }
}
