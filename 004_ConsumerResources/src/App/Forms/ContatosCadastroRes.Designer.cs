namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ContatosCadastroRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ContatosCadastroRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.ContatosCadastroRes", typeof(ContatosCadastroRes).Assembly);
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
        
        public static string CadastreEnderecoPrincipal {
            get {
                return ResourceManager.GetString("CadastreEnderecoPrincipal", resourceCulture);
            }
        }
        
        public static string CadastroNaoSalvo {
            get {
                return ResourceManager.GetString("CadastroNaoSalvo", resourceCulture);
            }
        }

        public static string CashbackCampanha {
            get {
                return ResourceManager.GetString("CashbackCampanha", resourceCulture);
            }
        }

        public static string ConfirmacaoEstorno {
            get {
                return ResourceManager.GetString("ConfirmacaoEstorno", resourceCulture);
            }
        }

        public static string ExcluidoEm {
            get {
                return ResourceManager.GetString("ExcluidoEm", resourceCulture);
            }
        }
        
        public static string ExistemPedidosVinculados {
            get {
                return ResourceManager.GetString("ExistemPedidosVinculados", resourceCulture);
            }
        }
        
        public static string ExportarClientes {
            get {
                return ResourceManager.GetString("ExportarClientes", resourceCulture);
            }
        }
        
        public static string ImportarClientes {
            get {
                return ResourceManager.GetString("ImportarClientes", resourceCulture);
            }
        }

        public static string ImpossivelVisualizarPedido {
            get {
                return ResourceManager.GetString("ImpossivelVisualizarPedido", resourceCulture);
            }
        }
        
        public static string InformeNumero {
            get {
                return ResourceManager.GetString("InformeNumero", resourceCulture);
            }
        }
        
        public static string LancamentoCredito {
            get {
                return ResourceManager.GetString("LancamentoCredito", resourceCulture);
            }
        }
        
        public static string LancamentoCreditoContaCorrente {
            get {
                return ResourceManager.GetString("LancamentoCreditoContaCorrente", resourceCulture);
            }
        }
        
        public static string LancamentoCreditoInicial {
            get {
                return ResourceManager.GetString("LancamentoCreditoInicial", resourceCulture);
            }
        }
        
        public static string NomeTelefoneExistentes {
            get {
                return ResourceManager.GetString("NomeTelefoneExistentes", resourceCulture);
            }
        }
        
        public static string PedidoAberto {
            get {
                return ResourceManager.GetString("PedidoAberto", resourceCulture);
            }
        }
        
        public static string PrecisoAbrirCaixa {
            get {
                return ResourceManager.GetString("PrecisoAbrirCaixa", resourceCulture);
            }
        }
        
        public static string Principal {
            get {
                return ResourceManager.GetString("Principal", resourceCulture);
            }
        }
        
        public static string Reativar {
            get {
                return ResourceManager.GetString("Reativar", resourceCulture);
            }
        }

        public static string ReprocessarPontosCampanha {
            get {
                return ResourceManager.GetString("ReprocessarPontosCampanha", resourceCulture);
            }
        }
        
        public static string SolicitarPermissao {
            get {
                return ResourceManager.GetString("SolicitarPermissao", resourceCulture);
            }
        }
        
        public static string TornarEnderecoPrincipal {
            get {
                return ResourceManager.GetString("TornarEnderecoPrincipal", resourceCulture);
            }
        }
    }
}
