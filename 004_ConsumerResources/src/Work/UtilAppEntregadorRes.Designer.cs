namespace Consumer.Resources.Work {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // StronglyTypedResourceBuilder gerou automaticamente esta classe
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UtilAppEntregadorRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UtilAppEntregadorRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.Work.UtilAppEntregadorRes", typeof(UtilAppEntregadorRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        public static string ContatoJaSincronizado {
            get {
                return ResourceManager.GetString("ContatoJaSincronizado", resourceCulture);
            }
        }
        
        public static string ContatoNaoLocalizado {
            get {
                return ResourceManager.GetString("ContatoNaoLocalizado", resourceCulture);
            }
        }
        
        public static string ContatoNaoPossuiDocumentoValido {
            get {
                return ResourceManager.GetString("ContatoNaoPossuiDocumentoValido", resourceCulture);
            }
        }
        
        public static string DeliveryPedidoNaoLocalizado {
            get {
                return ResourceManager.GetString("DeliveryPedidoNaoLocalizado", resourceCulture);
            }
        }
        
        public static string EnderecoDeliveryPedidoNaoLocalizado {
            get {
                return ResourceManager.GetString("EnderecoDeliveryPedidoNaoLocalizado", resourceCulture);
            }
        }
        
        public static string EntregadorDesvinculadoComSucesso {
            get {
                return ResourceManager.GetString("EntregadorDesvinculadoComSucesso", resourceCulture);
            }
        }
        
        public static string EntregadorNaoAssociado {
            get {
                return ResourceManager.GetString("EntregadorNaoAssociado", resourceCulture);
            }
        }
        
        public static string EntregadorNaoLocalizado {
            get {
                return ResourceManager.GetString("EntregadorNaoLocalizado", resourceCulture);
            }
        }
        
        public static string EntregadorVinculadoComSucesso {
            get {
                return ResourceManager.GetString("EntregadorVinculadoComSucesso", resourceCulture);
            }
        }
        
        public static string EntregadorX {
            get {
                return ResourceManager.GetString("EntregadorX", resourceCulture);
            }
        }
        
        public static string EntregadorXNaoSincronizado {
            get {
                return ResourceManager.GetString("EntregadorXNaoSincronizado", resourceCulture);
            }
        }
        
        public static string EnvioPedidoAlteracaoRetornouModeloNulo {
            get {
                return ResourceManager.GetString("EnvioPedidoAlteracaoRetornouModeloNulo", resourceCulture);
            }
        }
        
        public static string EnvioPedidoNovoRetornouModeloNulo {
            get {
                return ResourceManager.GetString("EnvioPedidoNovoRetornouModeloNulo", resourceCulture);
            }
        }
        
        public static string ErroAoAnalisarRetornoAlteracaoEntregadorPedido {
            get {
                return ResourceManager.GetString("ErroAoAnalisarRetornoAlteracaoEntregadorPedido", resourceCulture);
            }
        }
        
        public static string ErroAoAnalisarRetornoAlteracaoPedido {
            get {
                return ResourceManager.GetString("ErroAoAnalisarRetornoAlteracaoPedido", resourceCulture);
            }
        }
        
        public static string ErroAoAnalisarRetornoEnvioEntregador {
            get {
                return ResourceManager.GetString("ErroAoAnalisarRetornoEnvioEntregador", resourceCulture);
            }
        }
        
        public static string ErroAoAnalisarRetornoEnvioFinalizacaoPedido {
            get {
                return ResourceManager.GetString("ErroAoAnalisarRetornoEnvioFinalizacaoPedido", resourceCulture);
            }
        }
        
        public static string ErroAoAnalisarRetornoEnvioPedido {
            get {
                return ResourceManager.GetString("ErroAoAnalisarRetornoEnvioPedido", resourceCulture);
            }
        }
        
        public static string ErroAoAnalisarRetornoRemocaoEntregador {
            get {
                return ResourceManager.GetString("ErroAoAnalisarRetornoRemocaoEntregador", resourceCulture);
            }
        }
        
        public static string ErroAoAtribuirEntregadorParaPedido {
            get {
                return ResourceManager.GetString("ErroAoAtribuirEntregadorParaPedido", resourceCulture);
            }
        }
        
        public static string ErroAoAtualizarPedido {
            get {
                return ResourceManager.GetString("ErroAoAtualizarPedido", resourceCulture);
            }
        }
        
        public static string ErroAoEnviarAtribuicaoEntregadorPedido {
            get {
                return ResourceManager.GetString("ErroAoEnviarAtribuicaoEntregadorPedido", resourceCulture);
            }
        }
        
        public static string ErroAoEnviarPedido {
            get {
                return ResourceManager.GetString("ErroAoEnviarPedido", resourceCulture);
            }
        }
        
        public static string ErroAoFinalizarPedido {
            get {
                return ResourceManager.GetString("ErroAoFinalizarPedido", resourceCulture);
            }
        }
        
        public static string ErroAoFinalizarPedidoComIdentificador {
            get {
                return ResourceManager.GetString("ErroAoFinalizarPedidoComIdentificador", resourceCulture);
            }
        }
        
        public static string ErroAoTratarNotificacaoEntregadorParaPedido {
            get {
                return ResourceManager.GetString("ErroAoTratarNotificacaoEntregadorParaPedido", resourceCulture);
            }
        }
        
        public static string ErroAoValidarPedido {
            get {
                return ResourceManager.GetString("ErroAoValidarPedido", resourceCulture);
            }
        }
        
        public static string ErroAoVincularEntregador {
            get {
                return ResourceManager.GetString("ErroAoVincularEntregador", resourceCulture);
            }
        }
        
        public static string FalhaNaAlteracaoPedido {
            get {
                return ResourceManager.GetString("FalhaNaAlteracaoPedido", resourceCulture);
            }
        }
        
        public static string FalhaNoEnvioAlteracaoEntregadorPedido {
            get {
                return ResourceManager.GetString("FalhaNoEnvioAlteracaoEntregadorPedido", resourceCulture);
            }
        }
        
        public static string FalhaNoEnvioFinalizacaoPedido {
            get {
                return ResourceManager.GetString("FalhaNoEnvioFinalizacaoPedido", resourceCulture);
            }
        }
        
        public static string FalhaNoEnvioPedido {
            get {
                return ResourceManager.GetString("FalhaNoEnvioPedido", resourceCulture);
            }
        }
        
        public static string FalhaRemocaoEntregador {
            get {
                return ResourceManager.GetString("FalhaRemocaoEntregador", resourceCulture);
            }
        }
        
        public static string FinalizacaoPedidoComRetorno {
            get {
                return ResourceManager.GetString("FinalizacaoPedidoComRetorno", resourceCulture);
            }
        }
        
        public static string FinalizacaoPedidoEnviadaComSucesso {
            get {
                return ResourceManager.GetString("FinalizacaoPedidoEnviadaComSucesso", resourceCulture);
            }
        }
        
        public static string ImpossivelAlterarEntregadorPedido {
            get {
                return ResourceManager.GetString("ImpossivelAlterarEntregadorPedido", resourceCulture);
            }
        }
        
        public static string ImpossivelEncontrarPedidoComIdentificador {
            get {
                return ResourceManager.GetString("ImpossivelEncontrarPedidoComIdentificador", resourceCulture);
            }
        }
        
        public static string ImpossivelEnviarAlteracaoPedido {
            get {
                return ResourceManager.GetString("ImpossivelEnviarAlteracaoPedido", resourceCulture);
            }
        }
        
        public static string ImpossivelEnviarDadosEntregador {
            get {
                return ResourceManager.GetString("ImpossivelEnviarDadosEntregador", resourceCulture);
            }
        }
        
        public static string ImpossivelEnviarPedido {
            get {
                return ResourceManager.GetString("ImpossivelEnviarPedido", resourceCulture);
            }
        }
        
        public static string ImpossivelFinalizarPedido {
            get {
                return ResourceManager.GetString("ImpossivelFinalizarPedido", resourceCulture);
            }
        }
        
        public static string ImpossivelObterIdentificadorSincronizacaoPedido {
            get {
                return ResourceManager.GetString("ImpossivelObterIdentificadorSincronizacaoPedido", resourceCulture);
            }
        }
        
        public static string ImpossivelSolicitarRemocaoEntregador {
            get {
                return ResourceManager.GetString("ImpossivelSolicitarRemocaoEntregador", resourceCulture);
            }
        }
        
        public static string LogProcExcecao {
            get {
                return ResourceManager.GetString("LogProcExcecao", resourceCulture);
            }
        }
        
        public static string LogProcMensagem {
            get {
                return ResourceManager.GetString("LogProcMensagem", resourceCulture);
            }
        }
        
        public static string LogProcMetodo {
            get {
                return ResourceManager.GetString("LogProcMetodo", resourceCulture);
            }
        }
        
        public static string LogradouroNaoDefinidoParaEndereco {
            get {
                return ResourceManager.GetString("LogradouroNaoDefinidoParaEndereco", resourceCulture);
            }
        }
        
        public static string OcorreuUmaFalhaNoEnvioEntregador {
            get {
                return ResourceManager.GetString("OcorreuUmaFalhaNoEnvioEntregador", resourceCulture);
            }
        }
        
        public static string PedidoAtribuidoParaEntregadorEnviadoComSucesso {
            get {
                return ResourceManager.GetString("PedidoAtribuidoParaEntregadorEnviadoComSucesso", resourceCulture);
            }
        }
        
        public static string PedidoAtualizadoComSucesso {
            get {
                return ResourceManager.GetString("PedidoAtualizadoComSucesso", resourceCulture);
            }
        }
        
        public static string PedidoEnviadoSucesso {
            get {
                return ResourceManager.GetString("PedidoEnviadoSucesso", resourceCulture);
            }
        }
        
        public static string PedidoExcluido {
            get {
                return ResourceManager.GetString("PedidoExcluido", resourceCulture);
            }
        }
        
        public static string PedidoJaFinalizado {
            get {
                return ResourceManager.GetString("PedidoJaFinalizado", resourceCulture);
            }
        }
        
        public static string PedidoMensagemRemovida {
            get {
                return ResourceManager.GetString("PedidoMensagemRemovida", resourceCulture);
            }
        }
        
        public static string PedidoNaoLocalizado {
            get {
                return ResourceManager.GetString("PedidoNaoLocalizado", resourceCulture);
            }
        }
        
        public static string PedidoNaoPossuiCliente {
            get {
                return ResourceManager.GetString("PedidoNaoPossuiCliente", resourceCulture);
            }
        }
        
        public static string PedidoNaoPossuiEntregador {
            get {
                return ResourceManager.GetString("PedidoNaoPossuiEntregador", resourceCulture);
            }
        }
        
        public static string PedidoNaoPossuiItens {
            get {
                return ResourceManager.GetString("PedidoNaoPossuiItens", resourceCulture);
            }
        }
        
        public static string PedidoNaoSincronizado {
            get {
                return ResourceManager.GetString("PedidoNaoSincronizado", resourceCulture);
            }
        }
        
        public static string PedidoX {
            get {
                return ResourceManager.GetString("PedidoX", resourceCulture);
            }
        }
        
        public static string StatusNaoReconhecido {
            get {
                return ResourceManager.GetString("StatusNaoReconhecido", resourceCulture);
            }
        }
    }
}
