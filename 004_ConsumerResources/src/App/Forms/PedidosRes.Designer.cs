namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   Uma classe de recurso fortemente tipada, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PedidosRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PedidosRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.PedidosRes", typeof(PedidosRes).Assembly);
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
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Altere o pedido para Aberto, Em Preparo ou Pronto..
        /// </summary>
        public static string AltereOPedidoParaAbertoEmPreparoOuPronto {
            get {
                return ResourceManager.GetString("AltereOPedidoParaAbertoEmPreparoOuPronto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Atualizando....
        /// </summary>
        public static string Atualizando {
            get {
                return ResourceManager.GetString("Atualizando", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ao incluir esse pedido o máximo atendido de pedidos não foi respeitado. Verifique o espaço livre ao lado..
        /// </summary>
        public static string CapacidadeExcedida {
            get {
                return ResourceManager.GetString("CapacidadeExcedida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro na atualização automática..
        /// </summary>
        public static string ErroAtualizacaoAutomatica {
            get {
                return ResourceManager.GetString("ErroAtualizacaoAutomatica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro ao calcular, verifique o estoque dos itens do pedido..
        /// </summary>
        public static string ErroCalcular {
            get {
                return ResourceManager.GetString("ErroCalcular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não foi possível excluir o pedido. O mesmo não possui itens..
        /// </summary>
        public static string ErroExclusaoSemItens {
            get {
                return ResourceManager.GetString("ErroExclusaoSemItens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Excluir o Pedido?.
        /// </summary>
        public static string ExcluirPedido {
            get {
                return ResourceManager.GetString("ExcluirPedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ops! Pedido com forma de pagamento definida, por esse motivo a exclusão do mesmo será liberada após 1 dia. Excluir o Pedido ?.
        /// </summary>
        public static string ExclusaoPagamentosAtivos {
            get {
                return ResourceManager.GetString("ExclusaoPagamentosAtivos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Existem Pedidos Abertos. Finalize o pedido antes de fechar o Caixa..
        /// </summary>
        public static string ExistemPedidosAbertos {
            get {
                return ResourceManager.GetString("ExistemPedidosAbertos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O máximo de Pedidos Abertos Foi Atingido..
        /// </summary>
        public static string MaximoPedidosAbertos {
            get {
                return ResourceManager.GetString("MaximoPedidosAbertos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Mesa ou Comanda Bloqueada para uso..
        /// </summary>
        public static string MesaComandaBloqueada {
            get {
                return ResourceManager.GetString("MesaComandaBloqueada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não calculado.
        /// </summary>
        public static string NaoCalculado {
            get {
                return ResourceManager.GetString("NaoCalculado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não é possível alterar um pedido com o status Finalizado ou Entregue..
        /// </summary>
        public static string NaoEPossivelAlterarPedidoStatusFinalizadoEntregue {
            get {
                return ResourceManager.GetString("NaoEPossivelAlterarPedidoStatusFinalizadoEntregue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não é possível alterar um pedido com o status Pronto ou &apos;Saiu Para Entrega&apos;..
        /// </summary>
        public static string NaoEPossivelAlterarPoisStatusAlteradoSaiuPara {
            get {
                return ResourceManager.GetString("NaoEPossivelAlterarPoisStatusAlteradoSaiuPara", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não é possível realizar a ação com esse Pedido, pois o número do mesmo não foi informado..
        /// </summary>
        public static string NaoEPossivelRealizarAcaoComPedInexistente {
            get {
                return ResourceManager.GetString("NaoEPossivelRealizarAcaoComPedInexistente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não é possível realizar alterações neste Pedido..
        /// </summary>
        public static string NaoEPossivelRealizarAlteracoesNestePedido {
            get {
                return ResourceManager.GetString("NaoEPossivelRealizarAlteracoesNestePedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não é possível realizar alterações com o pedido já excluído..
        /// </summary>
        public static string NãoEPossivelRealizarAlteracoesPedidoExcluido {
            get {
                return ResourceManager.GetString("NãoEPossivelRealizarAlteracoesPedidoExcluido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não é possível realizar alterações neste pedido pois o mesmo já foi Finalizado..
        /// </summary>
        public static string NaoEPossivelRealizarAlteracoesPedidoJaFoiFinalizado {
            get {
                return ResourceManager.GetString("NaoEPossivelRealizarAlteracoesPedidoJaFoiFinalizado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não é possível realizar alterações no %tipo%..
        /// </summary>
        public static string NoaEPossivelRealizarAlteracoesNoTipo {
            get {
                return ResourceManager.GetString("NoaEPossivelRealizarAlteracoesNoTipo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Número Indisponível, verifique o Parâmetro Atender no Pedido Até%nl%Ou troque de &apos;Dia&apos; na tela superior..
        /// </summary>
        public static string NumeroIndisponivel {
            get {
                return ResourceManager.GetString("NumeroIndisponivel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pagamento excluído automaticamente.
        /// </summary>
        public static string PagamentoExclusaoAutomatica {
            get {
                return ResourceManager.GetString("PagamentoExclusaoAutomatica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pedido excluído automaticamente.
        /// </summary>
        public static string PedidoExclusaoAutomatica {
            get {
                return ResourceManager.GetString("PedidoExclusaoAutomatica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O pedido está vazio e será excluído automaticamente. IntID: %intid%.
        /// </summary>
        public static string PedidoVazioIntegracao {
            get {
                return ResourceManager.GetString("PedidoVazioIntegracao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O pedido está vazio e será excluído automaticamente, caso ainda não tenha confirmado o pagamento..
        /// </summary>
        public static string PedidoVazioPagamento {
            get {
                return ResourceManager.GetString("PedidoVazioPagamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pesquisar Nome....
        /// </summary>
        public static string PesquisarNome {
            get {
                return ResourceManager.GetString("PesquisarNome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tecle %tecla%.
        /// </summary>
        public static string Tecle {
            get {
                return ResourceManager.GetString("Tecle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Trocar Tipo..
        /// </summary>
        public static string TrocarTipo {
            get {
                return ResourceManager.GetString("TrocarTipo", resourceCulture);
            }
        }
    }
}
