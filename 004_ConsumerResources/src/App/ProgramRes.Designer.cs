namespace Consumer.Resources.App {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ProgramRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ProgramRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.ProgramRes", typeof(ProgramRes).Assembly);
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
        
        public static string AlertaIncompatibilidade {
            get {
                return ResourceManager.GetString("AlertaIncompatibilidade", resourceCulture);
            }
        }

        public static string AssinaturaDivergenteInstalacao {
            get {
                return ResourceManager.GetString("AssinaturaDivergenteInstalacao", resourceCulture);
            }
        }

        public static string AssinaturaExpirou {
            get {
                return ResourceManager.GetString("AssinaturaExpirou", resourceCulture);
            }
        }

        public static string AssinaturaPremium15Dias {
            get {
                return ResourceManager.GetString("AssinaturaPremium15Dias", resourceCulture);
            }
        }

        public static string AssinaturaServidorInvalida {
            get {
                return ResourceManager.GetString("AssinaturaServidorInvalida", resourceCulture);
            }
        }

        public static string AssinaturaServidorNaoValidada {
            get {
                return ResourceManager.GetString("AssinaturaServidorNaoValidada", resourceCulture);
            }
        }

        public static string AssinaturaUmComputador {
            get {
                return ResourceManager.GetString("AssinaturaUmComputador", resourceCulture);
            }
        }

        public static string Atualizacao {
            get {
                return ResourceManager.GetString("Atualizacao", resourceCulture);
            }
        }

        public static string AtualizacaoNecessaria {
            get {
                return ResourceManager.GetString("AtualizacaoNecessaria", resourceCulture);
            }
        }

        public static string AvisoAssinatura {
            get {
                return ResourceManager.GetString("AvisoAssinatura", resourceCulture);
            }
        }

        public static string ErroAtualizacao {
            get {
                return ResourceManager.GetString("ErroAtualizacao", resourceCulture);
            }
        }

        public static string ErroCompatibilidade {
            get {
                return ResourceManager.GetString("ErroCompatibilidade", resourceCulture);
            }
        }
        
        
        public static string ErroConexao {
            get {
                return ResourceManager.GetString("ErroConexao", resourceCulture);
            }
        }

        public static string ErroConexaoServidor {
            get {
                return ResourceManager.GetString("ErroConexaoServidor", resourceCulture);
            }
        }

        public static string ErroValidacaoAssinatura {
            get {
                return ResourceManager.GetString("ErroValidacaoAssinatura", resourceCulture);
            }
        }

        public static string EstabelecimentoConexaoServidor {
            get {
                return ResourceManager.GetString("EstabelecimentoConexaoServidor", resourceCulture);
            }
        }

        public static string FalhaConexaoDataAtual {
            get {
                return ResourceManager.GetString("FalhaConexaoDataAtual", resourceCulture);
            }
        }

        public static string FalhaConexaoFirebird {
            get {
                return ResourceManager.GetString("FalhaConexaoFirebird", resourceCulture);
            }
        }

        public static string FalhaValidacaoAssinatura {
            get {
                return ResourceManager.GetString("FalhaValidacaoAssinatura", resourceCulture);
            }
        }

        public static string FaltaRequisitoInstalado {
            get {
                return ResourceManager.GetString("FaltaRequisitoInstalado", resourceCulture);
            }
        }

        public static string IdentificacaoFisicaNaoCoincide {
            get {
                return ResourceManager.GetString("IdentificacaoFisicaNaoCoincide", resourceCulture);
            }
        }

        public static string ImpossivelContinuar {
            get {
                return ResourceManager.GetString("ImpossivelContinuar", resourceCulture);
            }
        }

        public static string ProgramaRodando {
            get {
                return ResourceManager.GetString("ProgramaRodando", resourceCulture);
            }
        }

        public static string SandboxMensagem {
            get {
                return ResourceManager.GetString("SandboxMensagem", resourceCulture);
            }
        }

        public static string SandboxTitulo {
            get {
                return ResourceManager.GetString("SandboxTitulo", resourceCulture);
            }
        }

        public static string ServidorInacessivel {
            get {
                return ResourceManager.GetString("ServidorInacessivel", resourceCulture);
            }
        }

        public static string VersaoAnteriorRecuperada {
            get {
                return ResourceManager.GetString("VersaoAnteriorRecuperada", resourceCulture);
            }
        }

        public static string VersaoAnteriorRestaurada {
            get {
                return ResourceManager.GetString("VersaoAnteriorRestaurada", resourceCulture);
            }
        }

        public static string VersaoComputadorDiferenteServidor {
            get {
                return ResourceManager.GetString("VersaoComputadorDiferenteServidor", resourceCulture);
            }
        }

        public static string VersaoDeixaraFuncionar {
            get {
                return ResourceManager.GetString("VersaoDeixaraFuncionar", resourceCulture);
            }
        }

        public static string VersaoDescontinuada {
            get {
                return ResourceManager.GetString("VersaoDescontinuada", resourceCulture);
            }
        }

        public static string VersaoFramework {
            get {
                return ResourceManager.GetString("VersaoFramework", resourceCulture);
            }
        }
    }
}
