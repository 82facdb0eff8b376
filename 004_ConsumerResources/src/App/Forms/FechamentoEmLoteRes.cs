/*
 * Gives typed static access to the strings stored in the embedded resource set
 * "Consumer.Resources.App.Forms.FechamentoEmLoteRes". Each property passes its own name as the key
 * to a lazily created, cached ResourceManager and uses the culture in Culture, so the first
 * property read also loads the manager. Its resourceMan and resourceCulture fields are separate
 * from those of EstoqueImportacaoNotaWizardRes, so setting Culture here leaves that class's
 * lookups unchanged.
 */
namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class FechamentoEmLoteRes {
        
        /// <summary>
        /// Created once, on the first read of ResourceManager, and then reused by every property
        /// below.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// When this field is null, each lookup uses the calling thread's CurrentUICulture at the
        /// moment of the read, so a thread can change language without touching this field.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal constructor with no body; the class holds only static members.
        /// </summary>
        internal FechamentoEmLoteRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    // Bound to the assembly that contains this type, so the resource must be
                    // embedded in the same assembly as this class.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.FechamentoEmLoteRes", typeof(FechamentoEmLoteRes).Assembly);
                    resourceMan = temp;
                }
                // Every string property funnels through here, so the first string read pays the
                // cost of creating the manager.
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Assigning null restores lookups based on the current UI culture; assigning a
                // specific culture fixes it for all later reads until it is changed again.
                resourceCulture = value;
            }
        }
        
        public static string Aguardando {
            get {
                // If a translation is missing for the set culture, the lookup falls back through
                // parent cultures to the neutral resources before GetString gives up and returns
                // null.
                return ResourceManager.GetString("Aguardando", resourceCulture);
            }
        }
        
        public static string CoisasParaSaberAntesProsseguir {
            get {
                return ResourceManager.GetString("CoisasParaSaberAntesProsseguir", resourceCulture);
            }
        }
        
        public static string ErroAoCalcularGorjeta {
            get {
                return ResourceManager.GetString("ErroAoCalcularGorjeta", resourceCulture);
            }
        }
        
        public static string ErroAoMudarStatusParaFinalizadoEntregue {
            get {
                return ResourceManager.GetString("ErroAoMudarStatusParaFinalizadoEntregue", resourceCulture);
            }
        }
        
        public static string ErroFinalizacaoPedidosEmLote {
            get {
                return ResourceManager.GetString("ErroFinalizacaoPedidosEmLote", resourceCulture);
            }
        }
        
        public static string ErroProgramaFidelidade {
            get {
                return ResourceManager.GetString("ErroProgramaFidelidade", resourceCulture);
            }
        }
        
        public static string EstePedidoGerou {
            get {
                return ResourceManager.GetString("EstePedidoGerou", resourceCulture);
            }
        }
        
        public static string Finalizado {
            get {
                return ResourceManager.GetString("Finalizado", resourceCulture);
            }
        }
        
        public static string FinalizandoXDeY {
            // The stored text comes back as is; nothing in this class inserts values into it, so
            // any formatting is left to the caller.
            get {
                return ResourceManager.GetString("FinalizandoXDeY", resourceCulture);
            }
        }
        
        public static string HaDivergenciaEntreTotalPagoEPagar {
            get {
                return ResourceManager.GetString("HaDivergenciaEntreTotalPagoEPagar", resourceCulture);
            }
        }
        
        public static string HaPedidosNaoFinalizado {
            get {
                return ResourceManager.GetString("HaPedidosNaoFinalizado", resourceCulture);
            }
        }
        
        public static string NaoHaPagamentos {
            get {
                return ResourceManager.GetString("NaoHaPagamentos", resourceCulture);
            }
        }
        
        public static string NenhumPedidoSelecionadoFinalizar {
            get {
                return ResourceManager.GetString("NenhumPedidoSelecionadoFinalizar", resourceCulture);
            }
        }
        
        public static string PedidoFinalizadoExcluido {
            get {
                return ResourceManager.GetString("PedidoFinalizadoExcluido", resourceCulture);
            }
        }
        
        public static string PedidoNaoEncontrado {
            get {
                return ResourceManager.GetString("PedidoNaoEncontrado", resourceCulture);
            }
        }
        
        public static string ProcessoFinalizado {
            get {
                return ResourceManager.GetString("ProcessoFinalizado", resourceCulture);
            }
        }
        
        public static string StatusAberto {
            // The Status properties below are independent lookups; nothing here maps a status
            // value to one of them, so choosing the right key is the caller's job.
            get {
                return ResourceManager.GetString("StatusAberto", resourceCulture);
            }
        }
        
        public static string StatusEmPreparo {
            get {
                return ResourceManager.GetString("StatusEmPreparo", resourceCulture);
            }
        }
        
        public static string StatusFinalizadoEntregue {
            get {
                return ResourceManager.GetString("StatusFinalizadoEntregue", resourceCulture);
            }
        }
        
        public static string StatusIndefinido {
            get {
                return ResourceManager.GetString("StatusIndefinido", resourceCulture);
            }
        }
        
        public static string StatusProntoParaRetirar {
            get {
                return ResourceManager.GetString("StatusProntoParaRetirar", resourceCulture);
            }
        }
        
        public static string StatusSaiuEntrega {
            get {
                return ResourceManager.GetString("StatusSaiuEntrega", resourceCulture);
            }
        }
        
        public static string VisualizacaoAmbos {
            // Like every property here, it reads through ResourceManager on each access, so a
            // Culture change takes effect on the next read without any reset.
            get {
                return ResourceManager.GetString("VisualizacaoAmbos", resourceCulture);
            }
        }
        
        public static string VisualizacaoCashback {
            get {
                return ResourceManager.GetString("VisualizacaoCashback", resourceCulture);
            }
        }
        
        public static string VisualizacaoPontos {
            get {
                return ResourceManager.GetString("VisualizacaoPontos", resourceCulture);
            }
        }
    }
}
