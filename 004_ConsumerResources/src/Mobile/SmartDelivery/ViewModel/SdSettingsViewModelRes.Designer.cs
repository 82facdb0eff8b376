using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Consumer.Resources.Mobile.SmartDelivery.ViewModel {
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    public class SdSettingsViewModelRes {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal SdSettingsViewModelRes() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Consumer.Resources.Mobile.SmartDelivery.ViewModel.SdSettingsViewModelRes", typeof(SdSettingsViewModelRes).Assembly);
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

        public static string Ativo {
            get {
                return ResourceManager.GetString("Ativo", resourceCulture);
            }
        }

        public static string AutoAgrupamentoAposSelecionar {
            get {
                return ResourceManager.GetString("AutoAgrupamentoAposSelecionar", resourceCulture);
            }
        }

        public static string AutoAgrupamentoAposSelecionarErro {
            get {
                return ResourceManager.GetString("AutoAgrupamentoAposSelecionarErro", resourceCulture);
            }
        }

        public static string AutoAgrupamentoAtivo {
            get {
                return ResourceManager.GetString("AutoAgrupamentoAtivo", resourceCulture);
            }
        }

        public static string GrupoDistanciaMaximaEmMetros {
            get {
                return ResourceManager.GetString("GrupoDistanciaMaximaEmMetros", resourceCulture);
            }
        }

        public static string GrupoDistanciaMaximaEmMetrosErro {
            get {
                return ResourceManager.GetString("GrupoDistanciaMaximaEmMetrosErro", resourceCulture);
            }
        }

        public static string GrupoDistanciaUnificarEmMetros {
            get {
                return ResourceManager.GetString("GrupoDistanciaUnificarEmMetros", resourceCulture);
            }
        }

        public static string GrupoDistanciaUnificarEmMetrosErro {
            get {
                return ResourceManager.GetString("GrupoDistanciaUnificarEmMetrosErro", resourceCulture);
            }
        }

        public static string GrupoQtdPedidosPadrao {
            get {
                return ResourceManager.GetString("GrupoQtdPedidosPadrao", resourceCulture);
            }
        }

        public static string GrupoQtdPedidosPadraoErro {
            get {
                return ResourceManager.GetString("GrupoQtdPedidosPadraoErro", resourceCulture);
            }
        }

        public static string GrupoSugerirPor {
            get {
                return ResourceManager.GetString("GrupoSugerirPor", resourceCulture);
            }
        }

        public static string PinSize {
            get {
                return ResourceManager.GetString("PinSize", resourceCulture);
            }
        }

        public static string PontoCentral {
            get {
                return ResourceManager.GetString("PontoCentral", resourceCulture);
            }
        }

        public static string TempoAtualizacaoEmSegundos {
            get {
                return ResourceManager.GetString("TempoAtualizacaoEmSegundos", resourceCulture);
            }
        }

        public static string TempoAtualizacaoEmSegundosErro {
            get {
                return ResourceManager.GetString("TempoAtualizacaoEmSegundosErro", resourceCulture);
            }
        }

        public static string TempoLimiteEmMinutos {
            get {
                return ResourceManager.GetString("TempoLimiteEmMinutos", resourceCulture);
            }
        }

        public static string TempoLimiteEmMinutosErro {
            get {
                return ResourceManager.GetString("TempoLimiteEmMinutosErro", resourceCulture);
            }
        }
    }
}
