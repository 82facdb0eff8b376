namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Esta classe foi criada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PedidoEditRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PedidoEditRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.PedidoEditRes", typeof(PedidoEditRes).Assembly);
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
        
        public static string Aguarde {
            get {
                return ResourceManager.GetString("Aguarde", resourceCulture);
            }
        }
        
        public static string AlteracaoGrupoPedidos {
            get {
                return ResourceManager.GetString("AlteracaoGrupoPedidos", resourceCulture);
            }
        }
        
        public static string AlteracoesNaoForamSalvas {
            get {
                return ResourceManager.GetString("AlteracoesNaoForamSalvas", resourceCulture);
            }
        }
        
        public static string Anonimo {
            get {
                return ResourceManager.GetString("Anonimo", resourceCulture);
            }
        }
        
        public static string AtalhoAbreTelaProdutos {
            get {
                return ResourceManager.GetString("AtalhoAbreTelaProdutos", resourceCulture);
            }
        }
        
        public static string AtalhoAlternaItensPedido {
            get {
                return ResourceManager.GetString("AtalhoAlternaItensPedido", resourceCulture);
            }
        }
        
        public static string AtalhoContaFechamento {
            get {
                return ResourceManager.GetString("AtalhoContaFechamento", resourceCulture);
            }
        }
        
        public static string AtalhoEdicaoItemSelecionado {
            get {
                return ResourceManager.GetString("AtalhoEdicaoItemSelecionado", resourceCulture);
            }
        }
        
        public static string AtalhoExcluirPedido {
            get {
                return ResourceManager.GetString("AtalhoExcluirPedido", resourceCulture);
            }
        }
        
        public static string AtalhoExclusaoItemSelecionado {
            get {
                return ResourceManager.GetString("AtalhoExclusaoItemSelecionado", resourceCulture);
            }
        }
        
        public static string AtalhoFechaReabrePedido {
            get {
                return ResourceManager.GetString("AtalhoFechaReabrePedido", resourceCulture);
            }
        }
        
        public static string AtalhoFechaTela {
            get {
                return ResourceManager.GetString("AtalhoFechaTela", resourceCulture);
            }
        }
        
        public static string AtalhoFocoTelefone {
            get {
                return ResourceManager.GetString("AtalhoFocoTelefone", resourceCulture);
            }
        }
        
        public static string AtalhoImprime {
            get {
                return ResourceManager.GetString("AtalhoImprime", resourceCulture);
            }
        }
        
        public static string AtalhoNovaUnidadeItemSelecionado {
            get {
                return ResourceManager.GetString("AtalhoNovaUnidadeItemSelecionado", resourceCulture);
            }
        }
        
        public static string AtalhoOpcoesPedido {
            get {
                return ResourceManager.GetString("AtalhoOpcoesPedido", resourceCulture);
            }
        }
        
        public static string AtalhoPesquisaProdutosCodigo {
            get {
                return ResourceManager.GetString("AtalhoPesquisaProdutosCodigo", resourceCulture);
            }
        }
        
        public static string AtalhoSubtraiUnidadeItemSelecionado {
            get {
                return ResourceManager.GetString("AtalhoSubtraiUnidadeItemSelecionado", resourceCulture);
            }
        }
        
        public static string AtalhoTeclado {
            get {
                return ResourceManager.GetString("AtalhoTeclado", resourceCulture);
            }
        }
        
        public static string AtalhoTelaPesquisarClientes {
            get {
                return ResourceManager.GetString("AtalhoTelaPesquisarClientes", resourceCulture);
            }
        }
        
        public static string Atendente {
            get {
                return ResourceManager.GetString("Atendente", resourceCulture);
            }
        }
        
        public static string Avancado {
            get {
                return ResourceManager.GetString("Avancado", resourceCulture);
            }
        }
        
        public static string Balcao {
            get {
                return ResourceManager.GetString("Balcao", resourceCulture);
            }
        }
        
        public static string CaixaLivre {
            get {
                return ResourceManager.GetString("CaixaLivre", resourceCulture);
            }
        }
        
        public static string CaixaOcupado {
            get {
                return ResourceManager.GetString("CaixaOcupado", resourceCulture);
            }
        }
        
        public static string CalcularImprimirTroco {
            get {
                return ResourceManager.GetString("CalcularImprimirTroco", resourceCulture);
            }
        }
        
        public static string CapturaPesoContaFechamento {
            get {
                return ResourceManager.GetString("CapturaPesoContaFechamento", resourceCulture);
            }
        }
        
        public static string CapturaPesoSemProduto {
            get {
                return ResourceManager.GetString("CapturaPesoSemProduto", resourceCulture);
            }
        }
        
        public static string CompletarCadastroCliente {
            get {
                return ResourceManager.GetString("CompletarCadastroCliente", resourceCulture);
            }
        }
        
        public static string ContinuouTaxaManual {
            get {
                return ResourceManager.GetString("ContinuouTaxaManual", resourceCulture);
            }
        }
        
        public static string Delivery {
            get {
                return ResourceManager.GetString("Delivery", resourceCulture);
            }
        }
        
        public static string DesejaAbrirCaixa {
            get {
                return ResourceManager.GetString("DesejaAbrirCaixa", resourceCulture);
            }
        }
        
        public static string DigitarMotivo {
            get {
                return ResourceManager.GetString("DigitarMotivo", resourceCulture);
            }
        }
        
        public static string Entregador {
            get {
                return ResourceManager.GetString("Entregador", resourceCulture);
            }
        }
        
        public static string ErroAdicionarItem {
            get {
                return ResourceManager.GetString("ErroAdicionarItem", resourceCulture);
            }
        }
        
        public static string ErroAdicionarPeso {
            get {
                return ResourceManager.GetString("ErroAdicionarPeso", resourceCulture);
            }
        }
        
        public static string ErroAtivarBalanca {
            get {
                return ResourceManager.GetString("ErroAtivarBalanca", resourceCulture);
            }
        }
        
        public static string ErroCalcularTotais {
            get {
                return ResourceManager.GetString("ErroCalcularTotais", resourceCulture);
            }
        }
        
        public static string ErroListarClientes {
            get {
                return ResourceManager.GetString("ErroListarClientes", resourceCulture);
            }
        }
        
        public static string ErroLocalizarPedido {
            get {
                return ResourceManager.GetString("ErroLocalizarPedido", resourceCulture);
            }
        }
        
        public static string ErroReabrirPedido {
            get {
                return ResourceManager.GetString("ErroReabrirPedido", resourceCulture);
            }
        }
        
        public static string FinalizacaoItensMeldaNia {
            get {
                return ResourceManager.GetString("FinalizacaoItensMeldaNia", resourceCulture);
            }
        }
        
        public static string HistoricoStatus {
            get {
                return ResourceManager.GetString("HistoricoStatus", resourceCulture);
            }
        }
        
        public static string ImpossivelCopiarItem {
            get {
                return ResourceManager.GetString("ImpossivelCopiarItem", resourceCulture);
            }
        }
        
        public static string ImpossívelProsseguir {
            get {
                return ResourceManager.GetString("ImpossívelProsseguir", resourceCulture);
            }
        }
        
        public static string ImpossivelSolicitarCancelamentoIFood {
            get {
                return ResourceManager.GetString("ImpossivelSolicitarCancelamentoIFood", resourceCulture);
            }
        }
        
        public static string InformarNomeCliente {
            get {
                return ResourceManager.GetString("InformarNomeCliente", resourceCulture);
            }
        }
        
        public static string ItemAcrescidoSucesso {
            get {
                return ResourceManager.GetString("ItemAcrescidoSucesso", resourceCulture);
            }
        }
        
        public static string ItemCopiadoSucesso {
            get {
                return ResourceManager.GetString("ItemCopiadoSucesso", resourceCulture);
            }
        }
        
        public static string ItemNaoEncontrado {
            get {
                return ResourceManager.GetString("ItemNaoEncontrado", resourceCulture);
            }
        }
        
        public static string ItemSubtraidoSucesso {
            get {
                return ResourceManager.GetString("ItemSubtraidoSucesso", resourceCulture);
            }
        }
        
        public static string ItensIFoodNaoLocalizados {
            get {
                return ResourceManager.GetString("ItensIFoodNaoLocalizados", resourceCulture);
            }
        }
        
        public static string JustificarCancelamentoIFood {
            get {
                return ResourceManager.GetString("JustificarCancelamentoIFood", resourceCulture);
            }
        }
        
        public static string LocalizacaoClienteNaoCorrespondeTaxa {
            get {
                return ResourceManager.GetString("LocalizacaoClienteNaoCorrespondeTaxa", resourceCulture);
            }
        }
        
        public static string MesaComanda {
            get {
                return ResourceManager.GetString("MesaComanda", resourceCulture);
            }
        }
        
        public static string NaoPermitidoAlterarQuantidade {
            get {
                return ResourceManager.GetString("NaoPermitidoAlterarQuantidade", resourceCulture);
            }
        }
        
        public static string NaoPodeAcrescentarItem {
            get {
                return ResourceManager.GetString("NaoPodeAcrescentarItem", resourceCulture);
            }
        }
        
        public static string NaoPodeReabrirCashbackDesconto {
            get {
                return ResourceManager.GetString("NaoPodeReabrirCashbackDesconto", resourceCulture);
            }
        }
        
        public static string NaoPodeReabrirGerouCashback {
            get {
                return ResourceManager.GetString("NaoPodeReabrirGerouCashback", resourceCulture);
            }
        }
        
        public static string NaoPossivelSelecionarOutroCliente {
            get {
                return ResourceManager.GetString("NaoPossivelSelecionarOutroCliente", resourceCulture);
            }
        }
        
        public static string NaoPossui {
            get {
                return ResourceManager.GetString("NaoPossui", resourceCulture);
            }
        }
        
        public static string NenhumaAcaoDisponível {
            get {
                return ResourceManager.GetString("NenhumaAcaoDisponível", resourceCulture);
            }
        }
        
        public static string OperacaoCanceladaItemExcluido {
            get {
                return ResourceManager.GetString("OperacaoCanceladaItemExcluido", resourceCulture);
            }
        }
        
        public static string PedidoAgendadoPara {
            get {
                return ResourceManager.GetString("PedidoAgendadoPara", resourceCulture);
            }
        }
        
        public static string PedidoCanceladoIFood {
            get {
                return ResourceManager.GetString("PedidoCanceladoIFood", resourceCulture);
            }
        }
        
        public static string PedidoCriadoCardapioDigital {
            get {
                return ResourceManager.GetString("PedidoCriadoCardapioDigital", resourceCulture);
            }
        }
        
        public static string PedidoCriadoPor {
            get {
                return ResourceManager.GetString("PedidoCriadoPor", resourceCulture);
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
        
        public static string PedidoIncompleto {
            get {
                return ResourceManager.GetString("PedidoIncompleto", resourceCulture);
            }
        }
        
        public static string PedidoNro {
            get {
                return ResourceManager.GetString("PedidoNro", resourceCulture);
            }
        }
        
        public static string PermissaoCadastrarClientes {
            get {
                return ResourceManager.GetString("PermissaoCadastrarClientes", resourceCulture);
            }
        }
        
        public static string PersonalizadoNro {
            get {
                return ResourceManager.GetString("PersonalizadoNro", resourceCulture);
            }
        }
        
        public static string PersonalizadoNro2 {
            get {
                return ResourceManager.GetString("PersonalizadoNro2", resourceCulture);
            }
        }
        
        public static string PesquisarCamposDelivery {
            get {
                return ResourceManager.GetString("PesquisarCamposDelivery", resourceCulture);
            }
        }
        
        public static string PrecisoAbrirCaixa {
            get {
                return ResourceManager.GetString("PrecisoAbrirCaixa", resourceCulture);
            }
        }
        
        public static string PrecisoAbrirCaixaPermissao {
            get {
                return ResourceManager.GetString("PrecisoAbrirCaixaPermissao", resourceCulture);
            }
        }
        
        public static string ReaberturaPedido {
            get {
                return ResourceManager.GetString("ReaberturaPedido", resourceCulture);
            }
        }
        
        public static string ResumoFechamento {
            get {
                return ResourceManager.GetString("ResumoFechamento", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoAberto {
            get {
                return ResourceManager.GetString("ResumoFechamentoAberto", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoAcréscimo {
            get {
                return ResourceManager.GetString("ResumoFechamentoAcréscimo", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoDesconto {
            get {
                return ResourceManager.GetString("ResumoFechamentoDesconto", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoEntrega {
            get {
                return ResourceManager.GetString("ResumoFechamentoEntrega", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoFaltando {
            get {
                return ResourceManager.GetString("ResumoFechamentoFaltando", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoFiados {
            get {
                return ResourceManager.GetString("ResumoFechamentoFiados", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoFinalizado {
            get {
                return ResourceManager.GetString("ResumoFechamentoFinalizado", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoNroPessoas {
            get {
                return ResourceManager.GetString("ResumoFechamentoNroPessoas", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoPagtosLancados {
            get {
                return ResourceManager.GetString("ResumoFechamentoPagtosLancados", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoServiço {
            get {
                return ResourceManager.GetString("ResumoFechamentoServiço", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoSubtotal {
            get {
                return ResourceManager.GetString("ResumoFechamentoSubtotal", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoTotalPagar {
            get {
                return ResourceManager.GetString("ResumoFechamentoTotalPagar", resourceCulture);
            }
        }
        
        public static string ResumoFechamentoTotalRecebido {
            get {
                return ResourceManager.GetString("ResumoFechamentoTotalRecebido", resourceCulture);
            }
        }
        
        public static string SalvarPedido {
            get {
                return ResourceManager.GetString("SalvarPedido", resourceCulture);
            }
        }
        
        public static string SelecionarEntregador {
            get {
                return ResourceManager.GetString("SelecionarEntregador", resourceCulture);
            }
        }
        
        public static string SelecionarEntregadorParaFinalizar {
            get {
                return ResourceManager.GetString("SelecionarEntregadorParaFinalizar", resourceCulture);
            }
        }
        
        public static string SelecioneTaxaEntrega {
            get {
                return ResourceManager.GetString("SelecioneTaxaEntrega", resourceCulture);
            }
        }
        
        public static string SemColaboradorAtendente {
            get {
                return ResourceManager.GetString("SemColaboradorAtendente", resourceCulture);
            }
        }
        
        public static string SemColaboradorEntregador {
            get {
                return ResourceManager.GetString("SemColaboradorEntregador", resourceCulture);
            }
        }
        
        public static string SemEnderecoPedido {
            get {
                return ResourceManager.GetString("SemEnderecoPedido", resourceCulture);
            }
        }
        
        public static string SolicitacaoCancelamentoRealizada {
            get {
                return ResourceManager.GetString("SolicitacaoCancelamentoRealizada", resourceCulture);
            }
        }
        
        public static string SolicitarCancelamentoIFood {
            get {
                return ResourceManager.GetString("SolicitarCancelamentoIFood", resourceCulture);
            }
        }
        
        public static string SolicitouFechamento {
            get {
                return ResourceManager.GetString("SolicitouFechamento", resourceCulture);
            }
        }
        
        public static string UltimoPedido {
            get {
                return ResourceManager.GetString("UltimoPedido", resourceCulture);
            }
        }
        
        public static string UltimosPedidos {
            get {
                return ResourceManager.GetString("UltimosPedidos", resourceCulture);
            }
        }
        
        public static string Voltar {
            get {
                return ResourceManager.GetString("Voltar", resourceCulture);
            }
        }
    }
}
