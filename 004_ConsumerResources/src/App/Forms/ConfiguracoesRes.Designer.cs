namespace Consumer.Resources.App.Forms {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute novamente o ResGen
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ConfiguracoesRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ConfiguracoesRes() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Consumer.Resources.App.Forms.ConfiguracoesRes", typeof(ConfiguracoesRes).Assembly);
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
        
        public static string Aguardando {
            get {
                return ResourceManager.GetString("Aguardando", resourceCulture);
            }
        }
        
        public static string AlertaResetarBancoDeDados {
            get {
                return ResourceManager.GetString("AlertaResetarBancoDeDados", resourceCulture);
            }
        }
        
        public static string AlertaResetMantendoProdutos {
            get {
                return ResourceManager.GetString("AlertaResetMantendoProdutos", resourceCulture);
            }
        }
        
        public static string AlteracoesNoDeliverySeraoAplicadas {
            get {
                return ResourceManager.GetString("AlteracoesNoDeliverySeraoAplicadas", resourceCulture);
            }
        }
        
        public static string Arquitetura {
            get {
                return ResourceManager.GetString("Arquitetura", resourceCulture);
            }
        }
        
        public static string ArquivoConfiguracaoCorrompido {
            get {
                return ResourceManager.GetString("ArquivoConfiguracaoCorrompido", resourceCulture);
            }
        }
        
        public static string ArquivoVersionNaoEncontrado {
            get {
                return ResourceManager.GetString("ArquivoVersionNaoEncontrado", resourceCulture);
            }
        }
        
        public static string Assinatura {
            get {
                return ResourceManager.GetString("Assinatura", resourceCulture);
            }
        }
        
        public static string Atencao {
            get {
                return ResourceManager.GetString("Atencao", resourceCulture);
            }
        }
        
        public static string BackupConfigurado {
            get {
                return ResourceManager.GetString("BackupConfigurado", resourceCulture);
            }
        }
        
        public static string Balanca {
            get {
                return ResourceManager.GetString("Balanca", resourceCulture);
            }
        }
        
        public static string BancoDeDados {
            get {
                return ResourceManager.GetString("BancoDeDados", resourceCulture);
            }
        }
        
        public static string BancoDeDadosComFalhas {
            get {
                return ResourceManager.GetString("BancoDeDadosComFalhas", resourceCulture);
            }
        }
        
        public static string BancoDeDadosOk {
            get {
                return ResourceManager.GetString("BancoDeDadosOk", resourceCulture);
            }
        }
        
        public static string BancoDeDadosRecuperado {
            get {
                return ResourceManager.GetString("BancoDeDadosRecuperado", resourceCulture);
            }
        }
        
        public static string Bina {
            get {
                return ResourceManager.GetString("Bina", resourceCulture);
            }
        }
        
        public static string BloqueioAssinaturaGratis {
            get {
                return ResourceManager.GetString("BloqueioAssinaturaGratis", resourceCulture);
            }
        }
        
        public static string CODIGO {
            get {
                return ResourceManager.GetString("CODIGO", resourceCulture);
            }
        }
        
        public static string Comanda {
            get {
                return ResourceManager.GetString("Comanda", resourceCulture);
            }
        }
        
        public static string Cortesia {
            get {
                return ResourceManager.GetString("Cortesia", resourceCulture);
            }
        }
        
        public static string DadosConsumer {
            get {
                return ResourceManager.GetString("DadosConsumer", resourceCulture);
            }
        }
        
        public static string DadosProcessadosEm {
            get {
                return ResourceManager.GetString("DadosProcessadosEm", resourceCulture);
            }
        }
        
        public static string DesabilitarCache {
            get {
                return ResourceManager.GetString("DesabilitarCache", resourceCulture);
            }
        }
        
        public static string Desempenho {
            get {
                return ResourceManager.GetString("Desempenho", resourceCulture);
            }
        }
        
        public static string DiscoDisponivel {
            get {
                return ResourceManager.GetString("DiscoDisponivel", resourceCulture);
            }
        }
        
        public static string DiscoTotal {
            get {
                return ResourceManager.GetString("DiscoTotal", resourceCulture);
            }
        }
        
        public static string DocumentoRegistrado {
            get {
                return ResourceManager.GetString("DocumentoRegistrado", resourceCulture);
            }
        }
        
        public static string EntreEmContato {
            get {
                return ResourceManager.GetString("EntreEmContato", resourceCulture);
            }
        }
        
        public static string ErroAoObterDadosDoSistema {
            get {
                return ResourceManager.GetString("ErroAoObterDadosDoSistema", resourceCulture);
            }
        }
        
        public static string ErroRecuperarBanco {
            get {
                return ResourceManager.GetString("ErroRecuperarBanco", resourceCulture);
            }
        }
        
        public static string ErroWMI {
            get {
                return ResourceManager.GetString("ErroWMI", resourceCulture);
            }
        }
        
        public static string GRATIS {
            get {
                return ResourceManager.GetString("GRATIS", resourceCulture);
            }
        }
        
        public static string HabilitarCache {
            get {
                return ResourceManager.GetString("HabilitarCache", resourceCulture);
            }
        }
        
        public static string IniciouHa {
            get {
                return ResourceManager.GetString("IniciouHa", resourceCulture);
            }
        }
        
        public static string Instalado {
            get {
                return ResourceManager.GetString("Instalado", resourceCulture);
            }
        }
        
        public static string Instalados {
            get {
                return ResourceManager.GetString("Instalados", resourceCulture);
            }
        }
        
        public static string Integracoes {
            get {
                return ResourceManager.GetString("Integracoes", resourceCulture);
            }
        }
        
        public static string LocalCozinhaNaVersaoGratisAdquiraPremium {
            get {
                return ResourceManager.GetString("LocalCozinhaNaVersaoGratisAdquiraPremium", resourceCulture);
            }
        }
        
        public static string MemoriaDisponivel {
            get {
                return ResourceManager.GetString("MemoriaDisponivel", resourceCulture);
            }
        }
        
        public static string MemoriaTotal {
            get {
                return ResourceManager.GetString("MemoriaTotal", resourceCulture);
            }
        }
        
        public static string Mesa {
            get {
                return ResourceManager.GetString("Mesa", resourceCulture);
            }
        }
        
        public static string Minuto {
            get {
                return ResourceManager.GetString("Minuto", resourceCulture);
            }
        }
        
        public static string ModulosExtras {
            get {
                return ResourceManager.GetString("ModulosExtras", resourceCulture);
            }
        }
        
        public static string NAO {
            get {
                return ResourceManager.GetString("NAO", resourceCulture);
            }
        }
        
        public static string NomeMaquina {
            get {
                return ResourceManager.GetString("NomeMaquina", resourceCulture);
            }
        }
        
        public static string PastaInvalida {
            get {
                return ResourceManager.GetString("PastaInvalida", resourceCulture);
            }
        }
        
        public static string PerguntaDesativarPremium {
            get {
                return ResourceManager.GetString("PerguntaDesativarPremium", resourceCulture);
            }
        }
        
        public static string PerguntaResetarAssinatura {
            get {
                return ResourceManager.GetString("PerguntaResetarAssinatura", resourceCulture);
            }
        }
        
        public static string PlacaRedePrincipal {
            get {
                return ResourceManager.GetString("PlacaRedePrincipal", resourceCulture);
            }
        }
        
        public static string PlataformaSO {
            get {
                return ResourceManager.GetString("PlataformaSO", resourceCulture);
            }
        }
        
        public static string Principal {
            get {
                return ResourceManager.GetString("Principal", resourceCulture);
            }
        }
        
        public static string Processador {
            get {
                return ResourceManager.GetString("Processador", resourceCulture);
            }
        }
        
        public static string RegistradaPara {
            get {
                return ResourceManager.GetString("RegistradaPara", resourceCulture);
            }
        }
        
        public static string RegistrosContatos {
            get {
                return ResourceManager.GetString("RegistrosContatos", resourceCulture);
            }
        }
        
        public static string RegistrosItensPedido {
            get {
                return ResourceManager.GetString("RegistrosItensPedido", resourceCulture);
            }
        }
        
        public static string RegistrosMovEstoque {
            get {
                return ResourceManager.GetString("RegistrosMovEstoque", resourceCulture);
            }
        }
        
        public static string RegistrosPedidos {
            get {
                return ResourceManager.GetString("RegistrosPedidos", resourceCulture);
            }
        }
        
        public static string RegistrosProdutos {
            get {
                return ResourceManager.GetString("RegistrosProdutos", resourceCulture);
            }
        }
        
        public static string RemoveuAssinaturaThisMachine {
            get {
                return ResourceManager.GetString("RemoveuAssinaturaThisMachine", resourceCulture);
            }
        }
        
        public static string ResolucaoMonitor {
            get {
                return ResourceManager.GetString("ResolucaoMonitor", resourceCulture);
            }
        }
        
        public static string Servidor {
            get {
                return ResourceManager.GetString("Servidor", resourceCulture);
            }
        }
        
        public static string SIM {
            get {
                return ResourceManager.GetString("SIM", resourceCulture);
            }
        }
        
        public static string SistemaOperacional {
            get {
                return ResourceManager.GetString("SistemaOperacional", resourceCulture);
            }
        }
        
        public static string SoftwaresInstalados {
            get {
                return ResourceManager.GetString("SoftwaresInstalados", resourceCulture);
            }
        }
        
        public static string StatusServico {
            get {
                return ResourceManager.GetString("StatusServico", resourceCulture);
            }
        }
        
        public static string SucessoDesativacao {
            get {
                return ResourceManager.GetString("SucessoDesativacao", resourceCulture);
            }
        }
        
        public static string SucessoResetBancoDeDados {
            get {
                return ResourceManager.GetString("SucessoResetBancoDeDados", resourceCulture);
            }
        }
        
        public static string TagVersaoDatabase {
            get {
                return ResourceManager.GetString("TagVersaoDatabase", resourceCulture);
            }
        }
        
        public static string Tamanho {
            get {
                return ResourceManager.GetString("Tamanho", resourceCulture);
            }
        }
        
        public static string TituloGeral {
            get {
                return ResourceManager.GetString("TituloGeral", resourceCulture);
            }
        }
        
        public static string UnidadeDisco {
            get {
                return ResourceManager.GetString("UnidadeDisco", resourceCulture);
            }
        }
        
        public static string UsoDoProcessador {
            get {
                return ResourceManager.GetString("UsoDoProcessador", resourceCulture);
            }
        }
        
        public static string Usuario {
            get {
                return ResourceManager.GetString("Usuario", resourceCulture);
            }
        }
        
        public static string UsuarioWindows {
            get {
                return ResourceManager.GetString("UsuarioWindows", resourceCulture);
            }
        }
        
        public static string Validade {
            get {
                return ResourceManager.GetString("Validade", resourceCulture);
            }
        }
        
        public static string ValidarCidadeEstado {
            get {
                return ResourceManager.GetString("ValidarCidadeEstado", resourceCulture);
            }
        }
        
        public static string ValidarCNPJCPF {
            get {
                return ResourceManager.GetString("ValidarCNPJCPF", resourceCulture);
            }
        }
        
        public static string ValidarEndereco {
            get {
                return ResourceManager.GetString("ValidarEndereco", resourceCulture);
            }
        }
        
        public static string ValidarImpressoraDelivery {
            get {
                return ResourceManager.GetString("ValidarImpressoraDelivery", resourceCulture);
            }
        }
        
        public static string ValidarMesaOuComanda {
            get {
                return ResourceManager.GetString("ValidarMesaOuComanda", resourceCulture);
            }
        }
        
        public static string ValidarNumeroFichas {
            get {
                return ResourceManager.GetString("ValidarNumeroFichas", resourceCulture);
            }
        }
        
        public static string ValidarPastaBackup {
            get {
                return ResourceManager.GetString("ValidarPastaBackup", resourceCulture);
            }
        }
        
        public static string Versao {
            get {
                return ResourceManager.GetString("Versao", resourceCulture);
            }
        }
        
        public static string VocePodeCadastrarAte {
            get {
                return ResourceManager.GetString("VocePodeCadastrarAte", resourceCulture);
            }
        }
        
        public static string WindowsEFramework {
            get {
                return ResourceManager.GetString("WindowsEFramework", resourceCulture);
            }
        }
    }
}
