namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AdicionarItemPedidoRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AdicionarItemPedidoRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.AdicionarItemPedidoRes", typeof(AdicionarItemPedidoRes).Assembly);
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
        
        public static string CobrarItemMaisCaro {
            get {
                return ResourceManager.GetString("CobrarItemMaisCaro", resourceCulture);
            }
        }

        public static string Complementos {
            get {
                return ResourceManager.GetString("Complementos", resourceCulture);
            }
        }

        public static string DescricaoPesquisa {
            get {
                return ResourceManager.GetString("DescricaoPesquisa", resourceCulture);
            }
        }

        public static string DesejaAbrirCaixaAgora {
            get {
                return ResourceManager.GetString("DesejaAbrirCaixaAgora", resourceCulture);
            }
        }

        public static string Indisponivel {
            get {
                return ResourceManager.GetString("Indisponivel", resourceCulture);
            }
        }

        public static string NaoEncontrado {
            get {
                return ResourceManager.GetString("NaoEncontrado", resourceCulture);
            }
        }

        public static string NaoHaObs {
            get {
                return ResourceManager.GetString("NaoHaObs", resourceCulture);
            }
        }

        public static string NaoHaTamanhoParaEsteItem {
            get {
                return ResourceManager.GetString("NaoHaTamanhoParaEsteItem", resourceCulture);
            }
        }

        public static string Ok2 {
            get {
                return ResourceManager.GetString("Ok2", resourceCulture);
            }
        }

        public static string Personalizado {
            get {
                return ResourceManager.GetString("Personalizado", resourceCulture);
            }
        }

        public static string Personalizar {
            get {
                return ResourceManager.GetString("Personalizar", resourceCulture);
            }
        }

        public static string PersonalizarParte {
            get {
                return ResourceManager.GetString("PersonalizarParte", resourceCulture);
            }
        }

        public static string Quantidade {
            get {
                return ResourceManager.GetString("Quantidade", resourceCulture);
            }
        }

        public static string SelecioneProduto {
            get {
                return ResourceManager.GetString("SelecioneProduto", resourceCulture);
            }
        }

        public static string TamanhoObservacaoInvalid {
            get {
                return ResourceManager.GetString("TamanhoObservacaoInvalid", resourceCulture);
            }
        }
    }
}
