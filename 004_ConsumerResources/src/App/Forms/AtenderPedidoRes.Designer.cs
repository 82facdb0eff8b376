namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   Uma classe de recurso fortemente tipada, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AtenderPedidoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AtenderPedidoRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.AtenderPedidoRes", typeof(AtenderPedidoRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Agendado {
            get {
                return ResourceManager.GetString("Agendado", resourceCulture);
            }
        }
        
        public static string Agendados {
            get {
                return ResourceManager.GetString("Agendados", resourceCulture);
            }
        }
        
        public static string AnaliseAntifraudeEscala {
            get {
                return ResourceManager.GetString("AnaliseAntifraudeEscala", resourceCulture);
            }
        }
        
        public static string AnaliseAntifraudeNaoInformada {
            get {
                return ResourceManager.GetString("AnaliseAntifraudeNaoInformada", resourceCulture);
            }
        }
        
        public static string AnaliseAntifraudeRisco {
            get {
                return ResourceManager.GetString("AnaliseAntifraudeRisco", resourceCulture);
            }
        }
        
        public static string AtencaoAvisos {
            get {
                return ResourceManager.GetString("AtencaoAvisos", resourceCulture);
            }
        }
        
        public static string Atender {
            get {
                return ResourceManager.GetString("Atender", resourceCulture);
            }
        }
        
        public static string CliqueParaMaisDetalhes {
            get {
                return ResourceManager.GetString("CliqueParaMaisDetalhes", resourceCulture);
            }
        }
        
        public static string ConfigurarIFood {
            get {
                return ResourceManager.GetString("ConfigurarIFood", resourceCulture);
            }
        }
        
        public static string ConfigurarMeldaNia {
            get {
                return ResourceManager.GetString("ConfigurarMeldaNia", resourceCulture);
            }
        }
        
        public static string ConfiraEnderecoPedido {
            get {
                return ResourceManager.GetString("ConfiraEnderecoPedido", resourceCulture);
            }
        }
        
        public static string Detalhes {
            get {
                return ResourceManager.GetString("Detalhes", resourceCulture);
            }
        }
        
        public static string DigiteMotivo {
            get {
                return ResourceManager.GetString("DigiteMotivo", resourceCulture);
            }
        }
        
        public static string EstePedidoIraTocarApos {
            get {
                return ResourceManager.GetString("EstePedidoIraTocarApos", resourceCulture);
            }
        }
        
        public static string ExistemPedidosOnlineAguardando {
            get {
                return ResourceManager.GetString("ExistemPedidosOnlineAguardando", resourceCulture);
            }
        }
        
        public static string ExistePedidoOnlineAguardando {
            get {
                return ResourceManager.GetString("ExistePedidoOnlineAguardando", resourceCulture);
            }
        }
        
        public static string FilaDePedidos {
            get {
                return ResourceManager.GetString("FilaDePedidos", resourceCulture);
            }
        }
        
        public static string FoiSolicitadoCancelamentoPedidoEOIfoodConfirmou {
            get {
                return ResourceManager.GetString("FoiSolicitadoCancelamentoPedidoEOIfoodConfirmou", resourceCulture);
            }
        }
        
        public static string FoiSolicitadoCancelamentoPedidoPrecisoAguardar {
            get {
                return ResourceManager.GetString("FoiSolicitadoCancelamentoPedidoPrecisoAguardar", resourceCulture);
            }
        }
        
        public static string InformadoPeloCliente {
            get {
                return ResourceManager.GetString("InformadoPeloCliente", resourceCulture);
            }
        }
        
        public static string JustificarRecusaCliente {
            get {
                return ResourceManager.GetString("JustificarRecusaCliente", resourceCulture);
            }
        }
        
        public static string LocalizacaoCliente {
            get {
                return ResourceManager.GetString("LocalizacaoCliente", resourceCulture);
            }
        }
        
        public static string LocalizacaoOriginalFoiAlterada {
            get {
                return ResourceManager.GetString("LocalizacaoOriginalFoiAlterada", resourceCulture);
            }
        }
        
        public static string NaoInformado {
            get {
                return ResourceManager.GetString("NaoInformado", resourceCulture);
            }
        }
        
        public static string NehumPedidoSelecionado {
            get {
                return ResourceManager.GetString("NehumPedidoSelecionado", resourceCulture);
            }
        }
        
        public static string NovoPedidoOnline {
            get {
                return ResourceManager.GetString("NovoPedidoOnline", resourceCulture);
            }
        }
        
        public static string NovosPedidosOnline {
            get {
                return ResourceManager.GetString("NovosPedidosOnline", resourceCulture);
            }
        }
        
        public static string PedidoDataHora {
            get {
                return ResourceManager.GetString("PedidoDataHora", resourceCulture);
            }
        }
        
        public static string PedidoInfoTemplate {
            get {
                return ResourceManager.GetString("PedidoInfoTemplate", resourceCulture);
            }
        }
        
        public static string PedidoNro {
            get {
                return ResourceManager.GetString("PedidoNro", resourceCulture);
            }
        }
        
        public static string PedidoRemovidoPeloUsuario {
            get {
                return ResourceManager.GetString("PedidoRemovidoPeloUsuario", resourceCulture);
            }
        }
        
        public static string PedidosRemovidosComSucesso {
            get {
                return ResourceManager.GetString("PedidosRemovidosComSucesso", resourceCulture);
            }
        }
        
        public static string PontoOriginal {
            get {
                return ResourceManager.GetString("PontoOriginal", resourceCulture);
            }
        }
        
        public static string Processando {
            get {
                return ResourceManager.GetString("Processando", resourceCulture);
            }
        }
        
        public static string RecursoBeta {
            get {
                return ResourceManager.GetString("RecursoBeta", resourceCulture);
            }
        }
        
        public static string RecusarPedido {
            get {
                return ResourceManager.GetString("RecusarPedido", resourceCulture);
            }
        }
        
        public static string RemoverDaLista {
            get {
                return ResourceManager.GetString("RemoverDaLista", resourceCulture);
            }
        }
        
        public static string Resolver {
            get {
                return ResourceManager.GetString("Resolver", resourceCulture);
            }
        }
        
        public static string RetornadoPeloGoogleMaps {
            get {
                return ResourceManager.GetString("RetornadoPeloGoogleMaps", resourceCulture);
            }
        }
        
        public static string SemPermissao {
            get {
                return ResourceManager.GetString("SemPermissao", resourceCulture);
            }
        }
        
        public static string SolicitarCancel {
            get {
                return ResourceManager.GetString("SolicitarCancel", resourceCulture);
            }
        }
        
        public static string TaxaDivergente {
            get {
                return ResourceManager.GetString("TaxaDivergente", resourceCulture);
            }
        }
        
        public static string TaxaNaoEncontrada {
            get {
                return ResourceManager.GetString("TaxaNaoEncontrada", resourceCulture);
            }
        }
        
        public static string TempoReal {
            get {
                return ResourceManager.GetString("TempoReal", resourceCulture);
            }
        }
        
        public static string TodosOsPedidosPendentesSeraoRemovidos {
            get {
                return ResourceManager.GetString("TodosOsPedidosPendentesSeraoRemovidos", resourceCulture);
            }
        }
        
        public static string Troco {
            get {
                return ResourceManager.GetString("Troco", resourceCulture);
            }
        }
        
        public static string XPedidoAguardando {
            get {
                return ResourceManager.GetString("XPedidoAguardando", resourceCulture);
            }
        }
        
        public static string XPedidosAguardando {
            get {
                return ResourceManager.GetString("XPedidosAguardando", resourceCulture);
            }
        }
    }
}
