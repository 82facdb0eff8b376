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
    public class BkpAutoConfigRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BkpAutoConfigRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache, usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.BkpAutoConfigRes", typeof(BkpAutoConfigRes).Assembly);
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
        ///   Consulta uma string localizada semelhante a Deseja acessar o Dropbox para restaurar os backups?.
        /// </summary>
        public static string AcessarDropbox {
            get {
                return ResourceManager.GetString("AcessarDropbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Deseja acessar o Google Drive para restaurar os backups?.
        /// </summary>
        public static string AcessarGoogleDrive {
            get {
                return ResourceManager.GetString("AcessarGoogleDrive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Arquivo ZIP gerado com sucesso!.
        /// </summary>
        public static string ArquivoZIPGeradoSucesso {
            get {
                return ResourceManager.GetString("ArquivoZIPGeradoSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Dropbox não está configurado.
        ///Desative o backup automático ou configure a pasta de destino..
        /// </summary>
        public static string BackupDropboxNaoConfigurado {
            get {
                return ResourceManager.GetString("BackupDropboxNaoConfigurado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Backup enviado com sucesso!.
        /// </summary>
        public static string BackupDropboxSucesso {
            get {
                return ResourceManager.GetString("BackupDropboxSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Falha ao salvar backup em {0}: {1}.
        /// </summary>
        public static string BackupLocalFalhou {
            get {
                return ResourceManager.GetString("BackupLocalFalhou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Backup salvo em {0}.
        /// </summary>
        public static string BackupLocalSucesso {
            get {
                return ResourceManager.GetString("BackupLocalSucesso", resourceCulture);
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
        ///   Consulta uma string localizada semelhante a Cancelar.
        /// </summary>
        public static string Cancelar {
            get {
                return ResourceManager.GetString("Cancelar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Conta Dropbox não configurada.
        ///Desative o backup automático ou configure a conta..
        /// </summary>
        public static string ContaDropboxNaoConfigurada {
            get {
                return ResourceManager.GetString("ContaDropboxNaoConfigurada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Conta Google Drive não configurada.
        ///Desative o backup automático ou configure a conta..
        /// </summary>
        public static string ContaGoogleNaoConfigurada {
            get {
                return ResourceManager.GetString("ContaGoogleNaoConfigurada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Conta vinculada!.
        /// </summary>
        public static string ContaVinculada {
            get {
                return ResourceManager.GetString("ContaVinculada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Deseja realmente desvincular o Dropbox?.
        /// </summary>
        public static string DesejaDesvincularContaDropbox {
            get {
                return ResourceManager.GetString("DesejaDesvincularContaDropbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Deseja realmente desvincular o Google Drive?.
        /// </summary>
        public static string DesejaDesvincularContaGoogle {
            get {
                return ResourceManager.GetString("DesejaDesvincularContaGoogle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Download concluído!.
        /// </summary>
        public static string DownloadConcluido {
            get {
                return ResourceManager.GetString("DownloadConcluido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Dropbox não está configurado..
        /// </summary>
        public static string DropBoxNaoConfigurado {
            get {
                return ResourceManager.GetString("DropBoxNaoConfigurado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Ocorreu um erro durante a restauração!.
        /// </summary>
        public static string ErroRestauracao {
            get {
                return ResourceManager.GetString("ErroRestauracao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Erro ao selecionar pasta!.
        /// </summary>
        public static string ErroSelecionarPasta {
            get {
                return ResourceManager.GetString("ErroSelecionarPasta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Erro ao verificar conta.
        ///Revincule sua conta..
        /// </summary>
        public static string ErroVerificacaoConta {
            get {
                return ResourceManager.GetString("ErroVerificacaoConta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Ocorreu um erro ao verificar a conta/pasta de destino. Verifique as configurações..
        /// </summary>
        public static string ErroVerificacaoContaVerifique {
            get {
                return ResourceManager.GetString("ErroVerificacaoContaVerifique", resourceCulture);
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
        ///   Consulta uma string localizada semelhante a Ocorreu um erro durante a restauração!.
        /// </summary>
        public static string OcorreuErroDuranteRestauracao {
            get {
                return ResourceManager.GetString("OcorreuErroDuranteRestauracao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de backup local removida.
        ///Desative o backup automático ou configure a pasta de destino..
        /// </summary>
        public static string PastaBackupLocalRemovida {
            get {
                return ResourceManager.GetString("PastaBackupLocalRemovida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de fotos não localizada.
        /// </summary>
        public static string PastaFotosNaoLocalizada {
            get {
                return ResourceManager.GetString("PastaFotosNaoLocalizada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de fotos não pode ser encontrada.
        /// </summary>
        public static string PastaFotosNaoPodeSerEncontrada {
            get {
                return ResourceManager.GetString("PastaFotosNaoPodeSerEncontrada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta inválida.
        ///Verifique as configurações..
        /// </summary>
        public static string PastaInvalidaVerifique {
            get {
                return ResourceManager.GetString("PastaInvalidaVerifique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de backup local definido com sucesso!.
        /// </summary>
        public static string PastaLocalDefinidaComSucesso {
            get {
                return ResourceManager.GetString("PastaLocalDefinidaComSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de backup local não configurada.
        ///Desative o backup automático ou selecione a pasta de destino..
        /// </summary>
        public static string PastaLocalNaoConfigurada {
            get {
                return ResourceManager.GetString("PastaLocalNaoConfigurada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Pasta de fotos não encontrada.
        /// </summary>
        public static string PastaNaoEncontrada {
            get {
                return ResourceManager.GetString("PastaNaoEncontrada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Conta vinculada!.
        /// </summary>
        public static string sContaVinculada {
            get {
                return ResourceManager.GetString("sContaVinculada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Verifique se foi selecionado algum arquivo na lista..
        /// </summary>
        public static string SelecioneArquivoNaLista {
            get {
                return ResourceManager.GetString("SelecioneArquivoNaLista", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Consulta uma string localizada semelhante a Verificando....
        /// </summary>
        public static string Verificando {
            get {
                return ResourceManager.GetString("Verificando", resourceCulture);
            }
        }
    }
}
