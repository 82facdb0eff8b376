namespace Consumer.Resources.App.Forms {
    
    
    /// <summary>
    ///   Uma classe de recurso de tipo de alta tipagem para busca de strings localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen
    // novamente com a opção /str ou recrie seu projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BackupRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BackupRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache, usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.BackupRes", typeof(BackupRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   buscas de recurso que usam essa classe de recurso de tipo de alta tipagem.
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
        ///   Consulta uma string localizada semelhante a Backup Realizado Sucesso!.
        /// </summary>
        public static string BackupRealizadoSucesso {
            get {
                return ResourceManager.GetString("BackupRealizadoSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Backup restaurado com sucesso!.
        /// </summary>
        public static string BackupRestauradoSucesso {
            get {
                return ResourceManager.GetString("BackupRestauradoSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Ocorreu um erro durante a restauração do backup!.
        /// </summary>
        public static string ErroRestauracaoBackup {
            get {
                return ResourceManager.GetString("ErroRestauracaoBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Backup corrompido, realize outro backup!.
        /// </summary>
        public static string ErroRestauracaoCorrompido {
            get {
                return ResourceManager.GetString("ErroRestauracaoCorrompido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Fotos de Produtos.
        /// </summary>
        public static string FotoProduto {
            get {
                return ResourceManager.GetString("FotoProduto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Fotos não localizadas.
        /// </summary>
        public static string FotosNaoLocalizada {
            get {
                return ResourceManager.GetString("FotosNaoLocalizada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Fotos restauradas com sucesso!.
        /// </summary>
        public static string FotosRestauradasSucesso {
            get {
                return ResourceManager.GetString("FotosRestauradasSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de fotos {0} não encontrada..
        /// </summary>
        public static string PastaFotosNaoEncontrada {
            get {
                return ResourceManager.GetString("PastaFotosNaoEncontrada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de fotos não encontrada.
        /// </summary>
        public static string PastaFotosNaoEncontrada1 {
            get {
                return ResourceManager.GetString("PastaFotosNaoEncontrada1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de fotos {0} não encontrada..
        /// </summary>
        public static string PastaNaoEncontrada {
            get {
                return ResourceManager.GetString("PastaNaoEncontrada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de fotos não encontrada.
        /// </summary>
        public static string PastaNaoEncontrada1 {
            get {
                return ResourceManager.GetString("PastaNaoEncontrada1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Arquivo ZIP gerado com sucesso!.
        /// </summary>
        public static string ZIPGeradoSucesso {
            get {
                return ResourceManager.GetString("ZIPGeradoSucesso", resourceCulture);
            }
        }
    }
}
