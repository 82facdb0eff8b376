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
    public class PedidosNewRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PedidosNewRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.PedidosNewRes", typeof(PedidosNewRes).Assembly);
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
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Atualizando....
        /// </summary>
        public static string Atualizando {
            get {
                return ResourceManager.GetString("Atualizando", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ops! Pedido com forma de pagamento definida, por esse motivo sua exclusão será liberada após 1 dia. Deseja excluir o pedido?.
        /// </summary>
        public static string ConfirmaExclusaoComPagamentos {
            get {
                return ResourceManager.GetString("ConfirmaExclusaoComPagamentos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Enter.
        /// </summary>
        public static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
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
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a  Não foi possível excluir o pedido, ele não possui itens..
        /// </summary>
        public static string ErroExcluirPedidoSemItens {
            get {
                return ResourceManager.GetString("ErroExcluirPedidoSemItens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O Pedido está vazio e será excluído automaticamente em instantes, pois contém alguma informação de integração e/ou ainda pode não ter confirmado o pagamento..
        /// </summary>
        public static string ExclusaoVazioAutomatico {
            get {
                return ResourceManager.GetString("ExclusaoVazioAutomatico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O Pedido está vazio e será excluído automaticamente em instantes, pois contém alguma informação de integração..
        /// </summary>
        public static string ExclusaoVazioIntegracao {
            get {
                return ResourceManager.GetString("ExclusaoVazioIntegracao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O Pedido está vazio e será excluído automaticamente em instantes, pois ainda pode não ter confirmado o pagamento..
        /// </summary>
        public static string ExclusaoVazioPagamento {
            get {
                return ResourceManager.GetString("ExclusaoVazioPagamento", resourceCulture);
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
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a &lt;Não informado&gt;.
        /// </summary>
        public static string NaoInformado {
            get {
                return ResourceManager.GetString("NaoInformado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a A quantidade de pedidos abertos excedem o número permitido, verifique o espaço em branco que existe a direita..
        /// </summary>
        public static string NumeroExcedeCapacidade {
            get {
                return ResourceManager.GetString("NumeroExcedeCapacidade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Número Indisponível.
        ///Verifique o Parâmetro 532 Atender Pedido até%nl%ou troque de &apos;Dia&apos; na tela superior..
        /// </summary>
        public static string NumeroIndisponível {
            get {
                return ResourceManager.GetString("NumeroIndisponível", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pagamento Excluído Automaticamente.
        /// </summary>
        public static string PagamentoExcluidoAutomatico {
            get {
                return ResourceManager.GetString("PagamentoExcluidoAutomatico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pedidos Abertos Permitidos.
        /// </summary>
        public static string PedidosAbertosPermitidos {
            get {
                return ResourceManager.GetString("PedidosAbertosPermitidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pesquisar por.
        /// </summary>
        public static string PesquisarPor {
            get {
                return ResourceManager.GetString("PesquisarPor", resourceCulture);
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
    }
}
