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
    public class PedidosDeliveryRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PedidosDeliveryRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.PedidosDeliveryRes", typeof(PedidosDeliveryRes).Assembly);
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
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Agendados para este dia.
        /// </summary>
        public static string AgendadoParaEsteDia {
            get {
                return ResourceManager.GetString("AgendadoParaEsteDia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Agendamentos.
        /// </summary>
        public static string Agendamentos {
            get {
                return ResourceManager.GetString("Agendamentos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Agendar.
        /// </summary>
        public static string Agendar {
            get {
                return ResourceManager.GetString("Agendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a AGENDAR PARA.
        /// </summary>
        public static string AGENDARPARA {
            get {
                return ResourceManager.GetString("AGENDARPARA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Agendar Pedido.
        /// </summary>
        public static string AgendarPedido {
            get {
                return ResourceManager.GetString("AgendarPedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Aguarde Atualização....
        /// </summary>
        public static string AguardeAtualizacao {
            get {
                return ResourceManager.GetString("AguardeAtualizacao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a App - Pedidos Agendados.
        /// </summary>
        public static string APPPedidosAgendados {
            get {
                return ResourceManager.GetString("APPPedidosAgendados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a até as.
        /// </summary>
        public static string AteAs {
            get {
                return ResourceManager.GetString("AteAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ao selecionar esse Entregador esse Pedido pode ser removido do agrupamento..
        /// </summary>
        public static string AvisoTexto {
            get {
                return ResourceManager.GetString("AvisoTexto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Remover do Agrupamento.
        /// </summary>
        public static string AvisoTitulo {
            get {
                return ResourceManager.GetString("AvisoTitulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Excluir Pedido.
        /// </summary>
        public static string BotaoExcluirPedido {
            get {
                return ResourceManager.GetString("BotaoExcluirPedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Trocar Tipo de Pedido.
        /// </summary>
        public static string BotaoTrocarTipoPedido {
            get {
                return ResourceManager.GetString("BotaoTrocarTipoPedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Cliente Não Informado.
        /// </summary>
        public static string ClienteNaoInformado {
            get {
                return ResourceManager.GetString("ClienteNaoInformado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Para acessar essa área é necessário que o Caixa esteja Aberto, deseja prosseguir?.
        /// </summary>
        public static string DesejaAbrirCaixa {
            get {
                return ResourceManager.GetString("DesejaAbrirCaixa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Entregadores carregados com sucesso.
        /// </summary>
        public static string EntregadoresCarregadosSucesso {
            get {
                return ResourceManager.GetString("EntregadoresCarregadosSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Entregador do Pedido alterado para %ent%.
        /// </summary>
        public static string EntregadorPedidoAlterado {
            get {
                return ResourceManager.GetString("EntregadorPedidoAlterado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro na comunicação com a API do App Consumer, não foi possível carregar os dados. Status Code: %statuscode%. Por favor, tente novamente ou entre em contato com o suporte..
        /// </summary>
        public static string ErroCarregarEntregadores {
            get {
                return ResourceManager.GetString("ErroCarregarEntregadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não foi possível excluir o pedido. Ele não possui itens..
        /// </summary>
        public static string ErroExcluirPedidoSemItens {
            get {
                return ResourceManager.GetString("ErroExcluirPedidoSemItens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro ao localizar os dados do Entregador.
        /// </summary>
        public static string ErroLocalizarEntregador {
            get {
                return ResourceManager.GetString("ErroLocalizarEntregador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Erro ao selecionar o Entregador.
        /// </summary>
        public static string ErroSelecionarEntregador {
            get {
                return ResourceManager.GetString("ErroSelecionarEntregador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ops... Pedido com forma de pagamento definida,por esse motivo a exclusão do mesmo será liberada após 1 dia ..
        /// </summary>
        public static string ExclusaoPagamentoAtivo {
            get {
                return ResourceManager.GetString("ExclusaoPagamentoAtivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Exibir Mapa.
        /// </summary>
        public static string ExibirMapa {
            get {
                return ResourceManager.GetString("ExibirMapa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ainda existem Pedidos abertos no caixa. Deseja Finalizá-los agora?.
        /// </summary>
        public static string ExistemPedidosAbertos {
            get {
                return ResourceManager.GetString("ExistemPedidosAbertos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Habilite o Parâmetro 1640 para utilizar o mapa no Delivery.. Consulte o suporte!.
        /// </summary>
        public static string HabiliteO {
            get {
                return ResourceManager.GetString("HabiliteO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a HOJE.
        /// </summary>
        public static string HOJE {
            get {
                return ResourceManager.GetString("HOJE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Informe um endereço para marcar o Pedido no Mapa..
        /// </summary>
        public static string InformeEndereco {
            get {
                return ResourceManager.GetString("InformeEndereco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Link para abrir pelo navegador: %htmlLink%.
        /// </summary>
        public static string LinkAbrirNavegador {
            get {
                return ResourceManager.GetString("LinkAbrirNavegador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Link copiado.
        /// </summary>
        public static string LinkCopiado {
            get {
                return ResourceManager.GetString("LinkCopiado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a MANHA.
        /// </summary>
        public static string MANHA {
            get {
                return ResourceManager.GetString("MANHA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a (Mapa indisponível).
        /// </summary>
        public static string MapaIndisponível {
            get {
                return ResourceManager.GetString("MapaIndisponível", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Mapa no Delivery.
        /// </summary>
        public static string MapaNoDelivery {
            get {
                return ResourceManager.GetString("MapaNoDelivery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Mapa Tela Cheia.
        /// </summary>
        public static string MapaTelaCheia {
            get {
                return ResourceManager.GetString("MapaTelaCheia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O máximo de endereços foi atingido..
        /// </summary>
        public static string MaximoEnderecosEntregador {
            get {
                return ResourceManager.GetString("MaximoEnderecosEntregador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Meu Local.
        /// </summary>
        public static string MeuLocal {
            get {
                return ResourceManager.GetString("MeuLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Não há pedidos para este dia.
        /// </summary>
        public static string NaoHaAgendadosParaEsteDia {
            get {
                return ResourceManager.GetString("NaoHaAgendadosParaEsteDia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ainda não há pedidos em &apos;Prontos&apos;.
        /// </summary>
        public static string NaoHaPedidosProntos {
            get {
                return ResourceManager.GetString("NaoHaPedidosProntos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a NOITE.
        /// </summary>
        public static string NOITE {
            get {
                return ResourceManager.GetString("NOITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ocultar Mapa.
        /// </summary>
        public static string OcultarMapa {
            get {
                return ResourceManager.GetString("OcultarMapa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pagamentos excluídos automaticamente.
        /// </summary>
        public static string PagamentoExcluidosAutomaticamente {
            get {
                return ResourceManager.GetString("PagamentoExcluidosAutomaticamente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Para ter uma visão completa do que está sendo exibido na tela,clique no botão abaixo para maximizar o mapa..
        /// </summary>
        public static string ParaTerUmaVisaoCompleta {
            get {
                return ResourceManager.GetString("ParaTerUmaVisaoCompleta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pedido.
        /// </summary>
        public static string Pedido {
            get {
                return ResourceManager.GetString("Pedido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Lista.
        /// </summary>
        public static string PedidoLista {
            get {
                return ResourceManager.GetString("PedidoLista", resourceCulture);
            }
        }
        
        public static string PedidoPertenceGrupo {
            get {
                return ResourceManager.GetString("PedidoPertenceGrupo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pedidos.
        /// </summary>
        public static string Pedidos {
            get {
                return ResourceManager.GetString("Pedidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Pedido vazio excluído automaticamente.
        /// </summary>
        public static string PedidoVazioExcluidoAutomaticamente {
            get {
                return ResourceManager.GetString("PedidoVazioExcluidoAutomaticamente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O pedido está vazio e será excluído automaticamente..
        /// </summary>
        public static string PedidoVazioIntegracao {
            get {
                return ResourceManager.GetString("PedidoVazioIntegracao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a O pedido está vazio e será excluído automaticamente, pode ainda não ter sido confirmado o pagamento ou estar com informações de integração..
        /// </summary>
        public static string PedidoVazioPagamento {
            get {
                return ResourceManager.GetString("PedidoVazioPagamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Quantidade máxima de pedidos compatíveis eleita pelo sistema..
        /// </summary>
        public static string QuantidadeMaximaPedidos {
            get {
                return ResourceManager.GetString("QuantidadeMaximaPedidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Tentativa i de 10 para carregar entregadores....
        /// </summary>
        public static string SegundaTentativaCarregarEntregadores {
            get {
                return ResourceManager.GetString("SegundaTentativaCarregarEntregadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Selecione um Entregador antes de visualizar o mapa..
        /// </summary>
        public static string SelecioneEntregador {
            get {
                return ResourceManager.GetString("SelecioneEntregador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Selecione um horário.
        /// </summary>
        public static string SelecioneUmHorario {
            get {
                return ResourceManager.GetString("SelecioneUmHorario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Status do Pedido alterado para: %status%.
        /// </summary>
        public static string StatusPedidoAlterado {
            get {
                return ResourceManager.GetString("StatusPedidoAlterado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a TARDE.
        /// </summary>
        public static string TARDE {
            get {
                return ResourceManager.GetString("TARDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Voltar.
        /// </summary>
        public static string Voltar {
            get {
                return ResourceManager.GetString("Voltar", resourceCulture);
            }
        }
    }
}
