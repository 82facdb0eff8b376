namespace Consumer.Resources.App {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Mensagens {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Mensagens() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Mensagens", typeof(Mensagens).Assembly);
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
        
        public static string AlertaExclusaoRealizada {
            get {
                return ResourceManager.GetString("AlertaExclusaoRealizada", resourceCulture);
            }
        }

        public static string AlertaOperacaoRealizada {
            get {
                return ResourceManager.GetString("AlertaOperacaoRealizada", resourceCulture);
            }
        }

        public static string AlertaRegistroSalvo {
            get {
                return ResourceManager.GetString("AlertaRegistroSalvo", resourceCulture);
            }
        }

        public static string Atencao {
            get {
                return ResourceManager.GetString("Atencao", resourceCulture);
            }
        }

        public static string Aviso {
            get {
                return ResourceManager.GetString("Aviso", resourceCulture);
            }
        }

        public static string BuscaCEPNaoDisponivelIdioma {
            get {
                return ResourceManager.GetString("BuscaCEPNaoDisponivelIdioma", resourceCulture);
            }
        }

        public static string CampoObrigatorio {
            get {
                return ResourceManager.GetString("CampoObrigatorio", resourceCulture);
            }
        }

        public static string CopyrightInfo {
            get {
                return ResourceManager.GetString("CopyrightInfo", resourceCulture);
            }
        }

        public static string Erro {
            get {
                return ResourceManager.GetString("Erro", resourceCulture);
            }
        }

        public static string ErroNaoEsperado {
            get {
                return ResourceManager.GetString("ErroNaoEsperado", resourceCulture);
            }
        }

        public static string ErroOperacao {
            get {
                return ResourceManager.GetString("ErroOperacao", resourceCulture);
            }
        }

        public static string ErroProcessamentoMobile {
            get {
                return ResourceManager.GetString("ErroProcessamentoMobile", resourceCulture);
            }
        }

        public static string ErroVerificacao {
            get {
                return ResourceManager.GetString("ErroVerificacao", resourceCulture);
            }
        }

        public static string Excluido {
            get {
                return ResourceManager.GetString("Excluido", resourceCulture);
            }
        }

        public static string ExcluirRegistro {
            get {
                return ResourceManager.GetString("ExcluirRegistro", resourceCulture);
            }
        }

        public static string ExistemValidacoes {
            get {
                return ResourceManager.GetString("ExistemValidacoes", resourceCulture);
            }
        }

        public static string ExportacaoRealizadaSucesso {
            get {
                return ResourceManager.GetString("ExportacaoRealizadaSucesso", resourceCulture);
            }
        }

        public static string ExportarExcel {
            get {
                return ResourceManager.GetString("ExportarExcel", resourceCulture);
            }
        }

        public static string FormatoEmailInvalido {
            get {
                return ResourceManager.GetString("FormatoEmailInvalido", resourceCulture);
            }
        }

        public static string FormatoTelefoneInvalido {
            get {
                return ResourceManager.GetString("FormatoTelefoneInvalido", resourceCulture);
            }
        }

        public static string ImpressoEm {
            get {
                return ResourceManager.GetString("ImpressoEm", resourceCulture);
            }
        }

        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }

        public static string Mostrando {
            get {
                return ResourceManager.GetString("Mostrando", resourceCulture);
            }
        }

        public static string MostrarColunas {
            get {
                return ResourceManager.GetString("MostrarColunas", resourceCulture);
            }
        }

        public static string NaoInformado {
            get {
                return ResourceManager.GetString("NaoInformado", resourceCulture);
            }
        }

        public static string OcultarColunas {
            get {
                return ResourceManager.GetString("OcultarColunas", resourceCulture);
            }
        }

        public static string OperacaoCancelada {
            get {
                return ResourceManager.GetString("OperacaoCancelada", resourceCulture);
            }
        }

        public static string OperacaoRealizadaSucesso {
            get {
                return ResourceManager.GetString("OperacaoRealizadaSucesso", resourceCulture);
            }
        }

        public static string OpsOcorreuErro {
            get {
                return ResourceManager.GetString("OpsOcorreuErro", resourceCulture);
            }
        }

        public static string PermissaoAcessarRecurso {
            get {
                return ResourceManager.GetString("PermissaoAcessarRecurso", resourceCulture);
            }
        }

        public static string Preferencia {
            get {
                return ResourceManager.GetString("Preferencia", resourceCulture);
            }
        }

        public static string QuantidadeMaximaPedidos {
            get {
                return ResourceManager.GetString("QuantidadeMaximaPedidos", resourceCulture);
            }
        }

        public static string RegistrosImportar {
            get {
                return ResourceManager.GetString("RegistrosImportar", resourceCulture);
            }
        }

        public static string RestauracaoBdSucesso {
            get {
                return ResourceManager.GetString("RestauracaoBdSucesso", resourceCulture);
            }
        }

        public static string SenhaAdministrador {
            get {
                return ResourceManager.GetString("SenhaAdministrador", resourceCulture);
            }
        }

        public static string ServerMode {
            get {
                return ResourceManager.GetString("ServerMode", resourceCulture);
            }
        }

        public static string Sistema {
            get {
                return ResourceManager.GetString("Sistema", resourceCulture);
            }
        }

        public static string SolicitacaoMigracaoConnectV2 {
            get {
                return ResourceManager.GetString("SolicitacaoMigracaoConnectV2", resourceCulture);
            }
        }

        public static string SolicitarPermissao {
            get {
                return ResourceManager.GetString("SolicitarPermissao", resourceCulture);
            }
        }

        public static string VersaoGratis {
            get {
                return ResourceManager.GetString("VersaoGratis", resourceCulture);
            }
        }

        public static string VersaoPremium {
            get {
                return ResourceManager.GetString("VersaoPremium", resourceCulture);
            }
        }
    }
}
