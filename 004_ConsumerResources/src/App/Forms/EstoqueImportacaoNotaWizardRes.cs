/*
 * Exposes the strings in the embedded resource set
 * "Consumer.Resources.App.Forms.EstoqueImportacaoNotaWizardRes" as static properties, so callers
 * read text by property instead of by key literal. Every string property goes through
 * ResourceManager, which builds the manager on first use and caches it in a static field. It then
 * asks that manager for its key under the culture held in Culture, so setting Culture before a
 * read changes the language of every later lookup from this class.
 */
namespace Consumer.Resources.App.Forms {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class EstoqueImportacaoNotaWizardRes {
        
        /// <summary>
        /// Null until ResourceManager is first read; after that, this one cached manager serves
        /// every lookup for this class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null unless Culture is set; with a null culture, ResourceManager.GetString falls
        /// back to the thread's current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal and empty: all members are static, so no instance is needed, and code outside
        /// this assembly cannot create one.
        /// </summary>
        internal EstoqueImportacaoNotaWizardRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    // The base name must match the embedded resource's manifest name in this
                    // class's assembly, or lookups cannot find a resource set.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.EstoqueImportacaoNotaWizardRes", typeof(EstoqueImportacaoNotaWizardRes).Assembly);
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
            // Changes the culture for all properties of this class at once, since they share this
            // one static field.
            set {
                resourceCulture = value;
            }
        }
        
        public static string DesejaCancelarAssistente {
            get {
                // The string is looked up on every read and not cached here; if the resource file
                // lacks this key, GetString returns null instead of throwing.
                return ResourceManager.GetString("DesejaCancelarAssistente", resourceCulture);
            }
        }
        
        public static string DesejaRealizarOutraImportacao {
            get {
                return ResourceManager.GetString("DesejaRealizarOutraImportacao", resourceCulture);
            }
        }
        
        public static string DesejaRemoverAssociacao {
            get {
                return ResourceManager.GetString("DesejaRemoverAssociacao", resourceCulture);
            }
        }
        
        public static string ExistemProdutosNaoConfigurados {
            get {
                return ResourceManager.GetString("ExistemProdutosNaoConfigurados", resourceCulture);
            }
        }
        
        public static string InformeArquivoImportacao {
            get {
                return ResourceManager.GetString("InformeArquivoImportacao", resourceCulture);
            }
        }
        
        public static string InformeQuantidade {
            get {
                return ResourceManager.GetString("InformeQuantidade", resourceCulture);
            }
        }
        
        public static string PorFavorAguarde {
            get {
                return ResourceManager.GetString("PorFavorAguarde", resourceCulture);
            }
        }
        
        public static string SelecioneFornecedor {
            get {
                return ResourceManager.GetString("SelecioneFornecedor", resourceCulture);
            }
        }
        
        public static string SelecioneProduto {
            get {
                return ResourceManager.GetString("SelecioneProduto", resourceCulture);
            }
        }
        
        public static string SelecioneProdutoCadastrado {
            get {
                return ResourceManager.GetString("SelecioneProdutoCadastrado", resourceCulture);
            }
        }
        
        public static string SelecioneProdutoNota {
            get {
                return ResourceManager.GetString("SelecioneProdutoNota", resourceCulture);
            }
        }
    }
}
