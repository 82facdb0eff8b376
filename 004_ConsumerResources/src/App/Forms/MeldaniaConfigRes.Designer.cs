namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MeldaniaConfigRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MeldaniaConfigRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.MeldaniaConfigRes", typeof(MeldaniaConfigRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AdicioneDescricoesObjetivas {
            get {
                return ResourceManager.GetString("AdicioneDescricoesObjetivas", resourceCulture);
            }
        }
        
        public static string AdicioneUmaFotoParaCadaProduto {
            get {
                return ResourceManager.GetString("AdicioneUmaFotoParaCadaProduto", resourceCulture);
            }
        }
        
        public static string Age12Horas {
            get {
                return ResourceManager.GetString("Age12Horas", resourceCulture);
            }
        }
        
        public static string Age15Minutos {
            get {
                return ResourceManager.GetString("Age15Minutos", resourceCulture);
            }
        }
        
        public static string Age16Horas {
            get {
                return ResourceManager.GetString("Age16Horas", resourceCulture);
            }
        }
        
        public static string Age1Hora {
            get {
                return ResourceManager.GetString("Age1Hora", resourceCulture);
            }
        }
        
        public static string Age24Horas {
            get {
                return ResourceManager.GetString("Age24Horas", resourceCulture);
            }
        }
        
        public static string Age2Horas {
            get {
                return ResourceManager.GetString("Age2Horas", resourceCulture);
            }
        }
        
        public static string Age30Minutos {
            get {
                return ResourceManager.GetString("Age30Minutos", resourceCulture);
            }
        }
        
        public static string Age3Horas {
            get {
                return ResourceManager.GetString("Age3Horas", resourceCulture);
            }
        }
        
        public static string Age5Horas {
            get {
                return ResourceManager.GetString("Age5Horas", resourceCulture);
            }
        }
        
        public static string Age8Horas {
            get {
                return ResourceManager.GetString("Age8Horas", resourceCulture);
            }
        }
        
        public static string AtivacaoPagamentoOnlineNoMeldaNia {
            get {
                return ResourceManager.GetString("AtivacaoPagamentoOnlineNoMeldaNia", resourceCulture);
            }
        }
        
        public static string AtualizadoEm {
            get {
                return ResourceManager.GetString("AtualizadoEm", resourceCulture);
            }
        }
        
        public static string AtualizarCardapio {
            get {
                return ResourceManager.GetString("AtualizarCardapio", resourceCulture);
            }
        }
        
        public static string CampoCieloMerchantIDEstaNumFormatoIncorreto {
            get {
                return ResourceManager.GetString("CampoCieloMerchantIDEstaNumFormatoIncorreto", resourceCulture);
            }
        }
        
        public static string CardapioFoiDeletado {
            get {
                return ResourceManager.GetString("CardapioFoiDeletado", resourceCulture);
            }
        }
        
        public static string CardapioModelo {
            get {
                return ResourceManager.GetString("CardapioModelo", resourceCulture);
            }
        }
        
        public static string CardapioOutroConsumerID {
            get {
                return ResourceManager.GetString("CardapioOutroConsumerID", resourceCulture);
            }
        }
        
        public static string CardapioProntoParaSerPublicado {
            get {
                return ResourceManager.GetString("CardapioProntoParaSerPublicado", resourceCulture);
            }
        }
        
        public static string CompareAsVersoes {
            get {
                return ResourceManager.GetString("CompareAsVersoes", resourceCulture);
            }
        }
        
        public static string ConfirmaExclusaoDesteHorario {
            get {
                return ResourceManager.GetString("ConfirmaExclusaoDesteHorario", resourceCulture);
            }
        }
        
        public static string DiasHorariosJaExistem {
            get {
                return ResourceManager.GetString("DiasHorariosJaExistem", resourceCulture);
            }
        }
        
        public static string EnderecoInvalidoMínimo5 {
            get {
                return ResourceManager.GetString("EnderecoInvalidoMínimo5", resourceCulture);
            }
        }
        
        public static string EnderecoNaoDisponível {
            get {
                return ResourceManager.GetString("EnderecoNaoDisponível", resourceCulture);
            }
        }
        
        public static string EnderecoNaoPodeSerAlterado {
            get {
                return ResourceManager.GetString("EnderecoNaoPodeSerAlterado", resourceCulture);
            }
        }
        
        public static string EnviandoImagens {
            get {
                return ResourceManager.GetString("EnviandoImagens", resourceCulture);
            }
        }
        
        public static string ErroAoCarregarCardapio {
            get {
                return ResourceManager.GetString("ErroAoCarregarCardapio", resourceCulture);
            }
        }
        
        public static string FalhaAoPublicarCardapio {
            get {
                return ResourceManager.GetString("FalhaAoPublicarCardapio", resourceCulture);
            }
        }
        
        public static string FalhaAoPublicarCardapioTenteNovamente {
            get {
                return ResourceManager.GetString("FalhaAoPublicarCardapioTenteNovamente", resourceCulture);
            }
        }
        
        public static string ImagemNaoPodeUltrapassar {
            get {
                return ResourceManager.GetString("ImagemNaoPodeUltrapassar", resourceCulture);
            }
        }
        
        public static string ImpossivelContinuarSemAceitarAsCondicoes {
            get {
                return ResourceManager.GetString("ImpossivelContinuarSemAceitarAsCondicoes", resourceCulture);
            }
        }
        
        public static string ImpossivelPublicarCardapioSemProdutos {
            get {
                return ResourceManager.GetString("ImpossivelPublicarCardapioSemProdutos", resourceCulture);
            }
        }
        
        public static string ImpossivelUtilizarCheckoutOnline {
            get {
                return ResourceManager.GetString("ImpossivelUtilizarCheckoutOnline", resourceCulture);
            }
        }
        
        public static string ImpossivelValidarEndereco {
            get {
                return ResourceManager.GetString("ImpossivelValidarEndereco", resourceCulture);
            }
        }
        
        public static string InformeFacebookPixelIdFacebookTokenCAPI {
            get {
                return ResourceManager.GetString("InformeFacebookPixelIdFacebookTokenCAPI", resourceCulture);
            }
        }
        
        public static string InformeEndereco {
            get {
                return ResourceManager.GetString("InformeEndereco", resourceCulture);
            }
        }
        
        public static string LogoMeldaNiaExcedeTamanhoMaximo {
            get {
                return ResourceManager.GetString("LogoMeldaNiaExcedeTamanhoMaximo", resourceCulture);
            }
        }
        
        public static string NaoHaAreasEntregaMapeadas {
            get {
                return ResourceManager.GetString("NaoHaAreasEntregaMapeadas", resourceCulture);
            }
        }
        
        public static string NecessarioEntrarComSeuConsumerID {
            get {
                return ResourceManager.GetString("NecessarioEntrarComSeuConsumerID", resourceCulture);
            }
        }
        
        public static string PedidosIntegradosWhatsAppNaoFuncionamDentroDosApps {
            get {
                return ResourceManager.GetString("PedidosIntegradosWhatsAppNaoFuncionamDentroDosApps", resourceCulture);
            }
        }
        
        public static string PossivelQueAlteracoesNaoTenhamSidoPublicadas {
            get {
                return ResourceManager.GetString("PossivelQueAlteracoesNaoTenhamSidoPublicadas", resourceCulture);
            }
        }
        
        public static string PrecisaCadastrarAreaEntrega {
            get {
                return ResourceManager.GetString("PrecisaCadastrarAreaEntrega", resourceCulture);
            }
        }
        
        public static string PreenchaCorretamenteAsInformacoesPagamentosOnline {
            get {
                return ResourceManager.GetString("PreenchaCorretamenteAsInformacoesPagamentosOnline", resourceCulture);
            }
        }
        
        public static string PreparandoCardapio {
            get {
                return ResourceManager.GetString("PreparandoCardapio", resourceCulture);
            }
        }
        
        public static string ProcessoPodeDemorarAlgunsMinutos {
            get {
                return ResourceManager.GetString("ProcessoPodeDemorarAlgunsMinutos", resourceCulture);
            }
        }
        
        public static string PublicandoCardapio {
            get {
                return ResourceManager.GetString("PublicandoCardapio", resourceCulture);
            }
        }
        
        public static string QRCodeSalvoNaAreaDeTrabalho {
            get {
                return ResourceManager.GetString("QRCodeSalvoNaAreaDeTrabalho", resourceCulture);
            }
        }
        
        public static string RecursoExclusivoVersaoPremium {
            get {
                return ResourceManager.GetString("RecursoExclusivoVersaoPremium", resourceCulture);
            }
        }
        
        public static string RecursoNaoDisponivelVersaoDeTestes {
            get {
                return ResourceManager.GetString("RecursoNaoDisponivelVersaoDeTestes", resourceCulture);
            }
        }
        
        public static string SelecioneAoMenosUmaOpcaoDeDias {
            get {
                return ResourceManager.GetString("SelecioneAoMenosUmaOpcaoDeDias", resourceCulture);
            }
        }
        
        public static string SelecioneAoMenosUmaOpcaoEntrega {
            get {
                return ResourceManager.GetString("SelecioneAoMenosUmaOpcaoEntrega", resourceCulture);
            }
        }
        
        public static string SelecioneCredenciadoraParaPagamentosOnLine {
            get {
                return ResourceManager.GetString("SelecioneCredenciadoraParaPagamentosOnLine", resourceCulture);
            }
        }
        
        public static string SelecioneOpcaoFormaPagamento {
            get {
                return ResourceManager.GetString("SelecioneOpcaoFormaPagamento", resourceCulture);
            }
        }
        
        public static string SelecioneOpcaoPagamento {
            get {
                return ResourceManager.GetString("SelecioneOpcaoPagamento", resourceCulture);
            }
        }
        
        public static string UltimaPublicacao {
            get {
                return ResourceManager.GetString("UltimaPublicacao", resourceCulture);
            }
        }
        
        public static string UmErroAoCarregar {
            get {
                return ResourceManager.GetString("UmErroAoCarregar", resourceCulture);
            }
        }
        
        public static string UtilizeImagemComLarguraAlturaIguais {
            get {
                return ResourceManager.GetString("UtilizeImagemComLarguraAlturaIguais", resourceCulture);
            }
        }
        
        public static string VisualizarCardapioWeb {
            get {
                return ResourceManager.GetString("VisualizarCardapioWeb", resourceCulture);
            }
        }
        
        public static string VoceEstaUtilizandoVersao {
            get {
                return ResourceManager.GetString("VoceEstaUtilizandoVersao", resourceCulture);
            }
        }
    }
}
