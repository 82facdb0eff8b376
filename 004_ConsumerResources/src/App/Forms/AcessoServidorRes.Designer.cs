namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AcessoServidorRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AcessoServidorRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.AcessoServidorRes", typeof(AcessoServidorRes).Assembly);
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
        
        public static string Conectado {
            get {
                return ResourceManager.GetString("Conectado", resourceCulture);
            }
        }

        public static string ConfirmaExclusaoLog {
            get {
                return ResourceManager.GetString("ConfirmaExclusaoLog", resourceCulture);
            }
        }

        public static string ConsumerSeraFinalizado {
            get {
                return ResourceManager.GetString("ConsumerSeraFinalizado", resourceCulture);
            }
        }

        public static string Desconectado {
            get {
                return ResourceManager.GetString("Desconectado", resourceCulture);
            }
        }

        public static string EnviarInformacoesServidor {
            get {
                return ResourceManager.GetString("EnviarInformacoesServidor", resourceCulture);
            }
        }

        public static string Erro {
            get {
                return ResourceManager.GetString("Erro", resourceCulture);
            }
        }

        public static string FbEscutando {
            get {
                return ResourceManager.GetString("FbEscutando", resourceCulture);
            }
        }

        public static string FbInstanciaConsumer {
            get {
                return ResourceManager.GetString("FbInstanciaConsumer", resourceCulture);
            }
        }

        public static string FbInstanciaPadrao {
            get {
                return ResourceManager.GetString("FbInstanciaPadrao", resourceCulture);
            }
        }

        public static string FbNaoEscutando {
            get {
                return ResourceManager.GetString("FbNaoEscutando", resourceCulture);
            }
        }

        public static string FbServicoExecucao {
            get {
                return ResourceManager.GetString("FbServicoExecucao", resourceCulture);
            }
        }

        public static string FbServicoParado {
            get {
                return ResourceManager.GetString("FbServicoParado", resourceCulture);
            }
        }

        public static string Instalado {
            get {
                return ResourceManager.GetString("Instalado", resourceCulture);
            }
        }

        public static string NaoInstalado {
            get {
                return ResourceManager.GetString("NaoInstalado", resourceCulture);
            }
        }

        public static string SolicitarCodigoConexaoRede {
            get {
                return ResourceManager.GetString("SolicitarCodigoConexaoRede", resourceCulture);
            }
        }

        public static string SolicitarCodigoFbNaoFuncionando {
            get {
                return ResourceManager.GetString("SolicitarCodigoFbNaoFuncionando", resourceCulture);
            }
        }

        public static string TipoInstanciaDiferente {
            get {
                return ResourceManager.GetString("TipoInstanciaDiferente", resourceCulture);
            }
        }
    }
}
