namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Os parametros necessários para a configuração do Tef Payg-go no projeto do Cliente
    ///     Esta classe é retornada pelo Construtor de dados de TEF
    /// </summary>
    public class TefParametros
    {
        #region Dados dos Aplicativos Ex: Dll Ext, Windows, etc

        /// <summary>
        /// These defaults are sent as the identity of the application, so change them per
        /// deployment and not here.
        /// </summary>
        public string NomeAplicativo { get; set; } = "automacao-comercial.example";

        public string VersaoAplicativo { get; set; } = "1.1.0";

        public string EmpresaDesenvolvedora { get; set; } = "EXEMPLO SISTEMAS COMERCIAIS SA";

        /// <summary>
        ///     Chave criptografada de 4 digitos fornecida pela PayGo
        /// </summary>
        public string CapacidadeAutomacao { get; set; } = "28";

        #endregion Dados dos Aplicativos Ex: Dll Ext, Windows, etc

        /// <summary>
        ///     Dados utilizados para realizar as operações no TEF
        /// </summary>
        public TefConfigGeral ConfigGeral { get; set; }

        /// <summary>
        ///     Configurações desta estação que executa as funções de caixa
        ///     Há apenas uma configuração por maquina de caixa, o TefRota abaixo usa o PontoCaptura para buscar as requisições
        /// </summary>
        public TefConfigEstacao ConfigEstacao { get; set; }

        /// <summary>
        ///     Como lidar com a transação pendente No inicio da operação
        /// </summary>
        public OpcoesTransacaoPendente OpcoesTransacaoPendente { get; set; } = OpcoesTransacaoPendente.ExibirConfirmacao;

        /// <summary>
        ///     Indica se deve ignorar o armazenamento de transações pendentes em arquivo, utilizado para
        ///     habilitar a opção para que o Parceiro armazene em outro local,redundancia
        /// </summary>
        public bool IgnorarTransacoesPendentesArmazenadas { get; set; }

        /// <summary>
        ///     Indica se deve registrar o log condicionalmente ao erro, algumas instalações do PayGo Integrado nao realizam log por conta deste campo
        /// </summary>
        public bool RegistrarLogCondicional { get; set; }

        /// <summary>
        ///     Codigo do cliente. Utilizado para validar transações pendentes independente da automação que realizou a operação.
        /// </summary>
        public string Estabelecimento { get; set; } = "";
    }
}
