namespace MeldaNia.Resources.WebApp {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie novamente o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MeldaNiaResource {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MeldaNiaResource() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaNia.Resources.WebApp.MeldaNiaResource", typeof(MeldaNiaResource).Assembly);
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
        
        public static string Agendamento_Horario_aproximado {
            get {
                return ResourceManager.GetString("Agendamento_Horario_aproximado", resourceCulture);
            }
        }
        
        public static string Agendamento_Pedido_Dia_Error {
            get {
                return ResourceManager.GetString("Agendamento_Pedido_Dia_Error", resourceCulture);
            }
        }
        
        public static string Agendamento_Pedido_Error {
            get {
                return ResourceManager.GetString("Agendamento_Pedido_Error", resourceCulture);
            }
        }
        
        public static string Agendamento_Pedido_Hora_Error {
            get {
                return ResourceManager.GetString("Agendamento_Pedido_Hora_Error", resourceCulture);
            }
        }
        
        public static string AvisoTermos_AoConfirmar {
            get {
                return ResourceManager.GetString("AvisoTermos_AoConfirmar", resourceCulture);
            }
        }
        
        public static string AvisoTermos_AoContinuar {
            get {
                return ResourceManager.GetString("AvisoTermos_AoContinuar", resourceCulture);
            }
        }
        
        public static string AvisoTermos_E {
            get {
                return ResourceManager.GetString("AvisoTermos_E", resourceCulture);
            }
        }
        
        public static string AvisoTermos_PoliticaPrivacidade {
            get {
                return ResourceManager.GetString("AvisoTermos_PoliticaPrivacidade", resourceCulture);
            }
        }
        
        public static string AvisoTermos_TermosUso {
            get {
                return ResourceManager.GetString("AvisoTermos_TermosUso", resourceCulture);
            }
        }
        
        public static string AvisoTermos_VoceConcorda {
            get {
                return ResourceManager.GetString("AvisoTermos_VoceConcorda", resourceCulture);
            }
        }
        
        public static string Campanha_Descricacao_Cashback {
            get {
                return ResourceManager.GetString("Campanha_Descricacao_Cashback", resourceCulture);
            }
        }
        
        public static string Campanha_Descricacao_Pontos {
            get {
                return ResourceManager.GetString("Campanha_Descricacao_Pontos", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Cashback {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Cashback", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Cashback_Utilizado {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Cashback_Utilizado", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Compra {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Compra", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Debitado {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Debitado", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Estorno {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Estorno", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Estorno_Cancelado {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Estorno_Cancelado", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Estorno_Cancelado_Produto {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Estorno_Cancelado_Produto", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Estorno_Cashback {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Estorno_Cashback", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_DescricaoHistorico_Estorno_Cashback_Cancelado {
            get {
                return ResourceManager.GetString("CampanhaHistorico_DescricaoHistorico_Estorno_Cashback_Cancelado", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_Palavra_Estornado {
            get {
                return ResourceManager.GetString("CampanhaHistorico_Palavra_Estornado", resourceCulture);
            }
        }
        
        public static string CampanhaHistorico_Palavra_Estornou {
            get {
                return ResourceManager.GetString("CampanhaHistorico_Palavra_Estornou", resourceCulture);
            }
        }
        
        public static string Cardapio_Horario_Funcionamento {
            get {
                return ResourceManager.GetString("Cardapio_Horario_Funcionamento", resourceCulture);
            }
        }
        
        public static string Cardapio_Warning_Login_Convidado_Alterado_Autenticacao {
            get {
                return ResourceManager.GetString("Cardapio_Warning_Login_Convidado_Alterado_Autenticacao", resourceCulture);
            }
        }
        
        public static string CardapioAppStore_Descricao {
            get {
                return ResourceManager.GetString("CardapioAppStore_Descricao", resourceCulture);
            }
        }
        
        public static string CardapioItem_Max {
            get {
                return ResourceManager.GetString("CardapioItem_Max", resourceCulture);
            }
        }
        
        public static string CardapioItem_Observacoes {
            get {
                return ResourceManager.GetString("CardapioItem_Observacoes", resourceCulture);
            }
        }
        
        public static string CardapioITem_Quantidade_Error {
            get {
                return ResourceManager.GetString("CardapioITem_Quantidade_Error", resourceCulture);
            }
        }
        
        public static string Carrinho_NomeCliente {
            get {
                return ResourceManager.GetString("Carrinho_NomeCliente", resourceCulture);
            }
        }
        
        public static string CashBack_Saldo {
            get {
                return ResourceManager.GetString("CashBack_Saldo", resourceCulture);
            }
        }
        
        public static string CashBack_ValorDebito {
            get {
                return ResourceManager.GetString("CashBack_ValorDebito", resourceCulture);
            }
        }
        
        public static string Cep_Cep {
            get {
                return ResourceManager.GetString("Cep_Cep", resourceCulture);
            }
        }
        
        public static string Cep_Cep_Error {
            get {
                return ResourceManager.GetString("Cep_Cep_Error", resourceCulture);
            }
        }
        
        public static string Cep_Cep_Expression {
            get {
                return ResourceManager.GetString("Cep_Cep_Expression", resourceCulture);
            }
        }
        
        public static string Checkout_AgendamentoValido_Error {
            get {
                return ResourceManager.GetString("Checkout_AgendamentoValido_Error", resourceCulture);
            }
        }
        
        public static string Checkout_CodigoBandeiraPagamento {
            get {
                return ResourceManager.GetString("Checkout_CodigoBandeiraPagamento", resourceCulture);
            }
        }
        
        public static string Checkout_CodigoMeioPagamento {
            get {
                return ResourceManager.GetString("Checkout_CodigoMeioPagamento", resourceCulture);
            }
        }
        
        public static string Checkout_CodigoMeioPagamento_Error {
            get {
                return ResourceManager.GetString("Checkout_CodigoMeioPagamento_Error", resourceCulture);
            }
        }
        
        public static string Checkout_CpfNota {
            get {
                return ResourceManager.GetString("Checkout_CpfNota", resourceCulture);
            }
        }
        
        public static string Checkout_NumeroCartao {
            get {
                return ResourceManager.GetString("Checkout_NumeroCartao", resourceCulture);
            }
        }
        
        public static string Checkout_TrocoPara {
            get {
                return ResourceManager.GetString("Checkout_TrocoPara", resourceCulture);
            }
        }
        
        public static string ClienteCadastroLogin_DocumentoPrincipal {
            get {
                return ResourceManager.GetString("ClienteCadastroLogin_DocumentoPrincipal", resourceCulture);
            }
        }
        
        public static string ClienteCadastroLogin_DocumentoSecundario {
            get {
                return ResourceManager.GetString("ClienteCadastroLogin_DocumentoSecundario", resourceCulture);
            }
        }
        
        public static string ClienteCadastroLogin_NomeContato {
            get {
                return ResourceManager.GetString("ClienteCadastroLogin_NomeContato", resourceCulture);
            }
        }
        
        public static string ClienteCadastroLogin_Telefone01_Error {
            get {
                return ResourceManager.GetString("ClienteCadastroLogin_Telefone01_Error", resourceCulture);
            }
        }
        
        public static string ClienteEditSenha_SenhaAtual {
            get {
                return ResourceManager.GetString("ClienteEditSenha_SenhaAtual", resourceCulture);
            }
        }
        
        public static string ClienteEditSenha_SenhaNova {
            get {
                return ResourceManager.GetString("ClienteEditSenha_SenhaNova", resourceCulture);
            }
        }
        
        public static string ClienteResetSenha_ConfirmacaoSenha {
            get {
                return ResourceManager.GetString("ClienteResetSenha_ConfirmacaoSenha", resourceCulture);
            }
        }
        
        public static string ClienteResetSenha_ConfirmacaoSenha_Erro {
            get {
                return ResourceManager.GetString("ClienteResetSenha_ConfirmacaoSenha_Erro", resourceCulture);
            }
        }
        
        public static string ComboItemSelecionado_Obervacoes {
            get {
                return ResourceManager.GetString("ComboItemSelecionado_Obervacoes", resourceCulture);
            }
        }
        
        public static string CpfCnpjAttribute_Error {
            get {
                return ResourceManager.GetString("CpfCnpjAttribute_Error", resourceCulture);
            }
        }
        
        public static string Cupom_Validade {
            get {
                return ResourceManager.GetString("Cupom_Validade", resourceCulture);
            }
        }
        
        public static string Desenvolvido_Por {
            get {
                return ResourceManager.GetString("Desenvolvido_Por", resourceCulture);
            }
        }
        
        public static string Eita_Mensagem_solicitacao {
            get {
                return ResourceManager.GetString("Eita_Mensagem_solicitacao", resourceCulture);
            }
        }
        
        public static string Eita_Mensagem_Tente_novamente {
            get {
                return ResourceManager.GetString("Eita_Mensagem_Tente_novamente", resourceCulture);
            }
        }
        
        public static string Eita_Mensagem_Tente_novamente_2 {
            get {
                return ResourceManager.GetString("Eita_Mensagem_Tente_novamente_2", resourceCulture);
            }
        }
        
        public static string Eita_Triste_Mensagem {
            get {
                return ResourceManager.GetString("Eita_Triste_Mensagem", resourceCulture);
            }
        }
        
        public static string Endereco_Confirme_local {
            get {
                return ResourceManager.GetString("Endereco_Confirme_local", resourceCulture);
            }
        }
        
        public static string Endereco_Informe_CEP {
            get {
                return ResourceManager.GetString("Endereco_Informe_CEP", resourceCulture);
            }
        }
        
        public static string Endereco_Nao_Sei_CEP {
            get {
                return ResourceManager.GetString("Endereco_Nao_Sei_CEP", resourceCulture);
            }
        }
        
        public static string Endereco_Possui_End_Cadastro {
            get {
                return ResourceManager.GetString("Endereco_Possui_End_Cadastro", resourceCulture);
            }
        }
        
        public static string Endereco_Vou_Ate_Local {
            get {
                return ResourceManager.GetString("Endereco_Vou_Ate_Local", resourceCulture);
            }
        }
        
        public static string Entrega_Cidade_Erro {
            get {
                return ResourceManager.GetString("Entrega_Cidade_Erro", resourceCulture);
            }
        }
        
        public static string Entrega_Estado_Erro {
            get {
                return ResourceManager.GetString("Entrega_Estado_Erro", resourceCulture);
            }
        }
        
        public static string Entrega_Numero_Erro {
            get {
                return ResourceManager.GetString("Entrega_Numero_Erro", resourceCulture);
            }
        }
        
        public static string Entrega_Referencia {
            get {
                return ResourceManager.GetString("Entrega_Referencia", resourceCulture);
            }
        }
        
        public static string Entrega_TipoEntrega_Descricao {
            get {
                return ResourceManager.GetString("Entrega_TipoEntrega_Descricao", resourceCulture);
            }
        }
        
        public static string Enum_Pontuacao_0 {
            get {
                return ResourceManager.GetString("Enum_Pontuacao_0", resourceCulture);
            }
        }
        
        public static string Enum_Pontuacao_1 {
            get {
                return ResourceManager.GetString("Enum_Pontuacao_1", resourceCulture);
            }
        }
        
        public static string Enum_Pontuacao_2 {
            get {
                return ResourceManager.GetString("Enum_Pontuacao_2", resourceCulture);
            }
        }
        
        public static string Enum_Pontuacao_3 {
            get {
                return ResourceManager.GetString("Enum_Pontuacao_3", resourceCulture);
            }
        }
        
        public static string Enum_Pontuacao_4 {
            get {
                return ResourceManager.GetString("Enum_Pontuacao_4", resourceCulture);
            }
        }
        
        public static string Enum_Pontuacao_5 {
            get {
                return ResourceManager.GetString("Enum_Pontuacao_5", resourceCulture);
            }
        }
        
        public static string Erro_Generico_Validacao {
            get {
                return ResourceManager.GetString("Erro_Generico_Validacao", resourceCulture);
            }
        }
        
        public static string Erro_Generico_Validacoes {
            get {
                return ResourceManager.GetString("Erro_Generico_Validacoes", resourceCulture);
            }
        }
        
        public static string Error_Eita {
            get {
                return ResourceManager.GetString("Error_Eita", resourceCulture);
            }
        }
        
        public static string Error_NAoConseguimosProcessar {
            get {
                return ResourceManager.GetString("Error_NAoConseguimosProcessar", resourceCulture);
            }
        }
        
        public static string Error_VoltarInicio {
            get {
                return ResourceManager.GetString("Error_VoltarInicio", resourceCulture);
            }
        }
        
        public static string EsqueciSenha_Email_Erro {
            get {
                return ResourceManager.GetString("EsqueciSenha_Email_Erro", resourceCulture);
            }
        }
        
        public static string Footer_Desenvolvido_por {
            get {
                return ResourceManager.GetString("Footer_Desenvolvido_por", resourceCulture);
            }
        }
        
        public static string Footer_Titulo {
            get {
                return ResourceManager.GetString("Footer_Titulo", resourceCulture);
            }
        }
        
        public static string Frase_Data_pedido {
            get {
                return ResourceManager.GetString("Frase_Data_pedido", resourceCulture);
            }
        }
        
        public static string HeadMeta_Description {
            get {
                return ResourceManager.GetString("HeadMeta_Description", resourceCulture);
            }
        }
        
        public static string HeadMeta_Description_Content {
            get {
                return ResourceManager.GetString("HeadMeta_Description_Content", resourceCulture);
            }
        }
        
        public static string HeadMeta_Keywords_Content {
            get {
                return ResourceManager.GetString("HeadMeta_Keywords_Content", resourceCulture);
            }
        }
        
        public static string Index_Acesse_portal {
            get {
                return ResourceManager.GetString("Index_Acesse_portal", resourceCulture);
            }
        }
        
        public static string Index_Acesso_endereco_app {
            get {
                return ResourceManager.GetString("Index_Acesso_endereco_app", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Cookies_Mensagem_1 {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Cookies_Mensagem_1", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Cookies_Mensagem_2 {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Cookies_Mensagem_2", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Cookies_Mensagem_3 {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Cookies_Mensagem_3", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Cookies_Mensagem_4 {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Cookies_Mensagem_4", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Cookies_Titulo {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Cookies_Titulo", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Javascript_Titulo {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Javascript_Titulo", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Versao_Mensagem_1 {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Versao_Mensagem_1", resourceCulture);
            }
        }
        
        public static string Layout_ValidacaoBrowser_Versao_Mensagem_2 {
            get {
                return ResourceManager.GetString("Layout_ValidacaoBrowser_Versao_Mensagem_2", resourceCulture);
            }
        }
        
        public static string Login_RememberMe {
            get {
                return ResourceManager.GetString("Login_RememberMe", resourceCulture);
            }
        }
        
        public static string Lojas_Encontre_loja_mais_proxima {
            get {
                return ResourceManager.GetString("Lojas_Encontre_loja_mais_proxima", resourceCulture);
            }
        }
        
        public static string Lojas_Estabelecimento_nao_encontrado {
            get {
                return ResourceManager.GetString("Lojas_Estabelecimento_nao_encontrado", resourceCulture);
            }
        }
        
        public static string Lojas_Filtrar_CEP {
            get {
                return ResourceManager.GetString("Lojas_Filtrar_CEP", resourceCulture);
            }
        }
        
        public static string Lojas_Filtrar_Cidade {
            get {
                return ResourceManager.GetString("Lojas_Filtrar_Cidade", resourceCulture);
            }
        }
        
        public static string Lojas_Legado_Selecione_loja_abaixo {
            get {
                return ResourceManager.GetString("Lojas_Legado_Selecione_loja_abaixo", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Campo_Invalido {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Campo_Invalido", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Campo_Obrigatorio {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Campo_Obrigatorio", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Escolha_Apenas_Um {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Escolha_Apenas_Um", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Escolha_Maximo {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Escolha_Maximo", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Escolha_Minimo_Itens {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Escolha_Minimo_Itens", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Escolha_Minimo_Um_Item {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Escolha_Minimo_Um_Item", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Informe {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Informe", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Maximo_Caracter {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Maximo_Caracter", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Maximo_Caracteres {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Maximo_Caracteres", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Minimo_Caracter {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Minimo_Caracter", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Param_Escolha_Apenas_Um {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Param_Escolha_Apenas_Um", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Param_Escolha_Maximo {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Param_Escolha_Maximo", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Param_Obrigatorio {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Param_Obrigatorio", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Selecione_Apenas_Uma {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Selecione_Apenas_Uma", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Selecione_Maximo {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Selecione_Maximo", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Selecione_Minimo {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Selecione_Minimo", resourceCulture);
            }
        }
        
        public static string Mensagem_Generica_Selecione_Minimo_Uma {
            get {
                return ResourceManager.GetString("Mensagem_Generica_Selecione_Minimo_Uma", resourceCulture);
            }
        }
        
        public static string Palavra_Adicionar {
            get {
                return ResourceManager.GetString("Palavra_Adicionar", resourceCulture);
            }
        }
        
        public static string Palavra_Adicione {
            get {
                return ResourceManager.GetString("Palavra_Adicione", resourceCulture);
            }
        }
        
        public static string Palavra_Agendar {
            get {
                return ResourceManager.GetString("Palavra_Agendar", resourceCulture);
            }
        }
        
        public static string Palavra_Agora {
            get {
                return ResourceManager.GetString("Palavra_Agora", resourceCulture);
            }
        }
        
        public static string Palavra_Ajustar {
            get {
                return ResourceManager.GetString("Palavra_Ajustar", resourceCulture);
            }
        }
        
        public static string Palavra_Alterar {
            get {
                return ResourceManager.GetString("Palavra_Alterar", resourceCulture);
            }
        }
        
        public static string Palavra_as {
            get {
                return ResourceManager.GetString("Palavra_as", resourceCulture);
            }
        }
        
        public static string Palavra_Bairro {
            get {
                return ResourceManager.GetString("Palavra_Bairro", resourceCulture);
            }
        }
        
        public static string Palavra_Buscar {
            get {
                return ResourceManager.GetString("Palavra_Buscar", resourceCulture);
            }
        }
        
        public static string Palavra_Cancelar {
            get {
                return ResourceManager.GetString("Palavra_Cancelar", resourceCulture);
            }
        }
        
        public static string Palavra_Cardapio {
            get {
                return ResourceManager.GetString("Palavra_Cardapio", resourceCulture);
            }
        }
        
        public static string Palavra_Carregando {
            get {
                return ResourceManager.GetString("Palavra_Carregando", resourceCulture);
            }
        }
        
        public static string Palavra_Cashback {
            get {
                return ResourceManager.GetString("Palavra_Cashback", resourceCulture);
            }
        }
        
        public static string Palavra_Cidade {
            get {
                return ResourceManager.GetString("Palavra_Cidade", resourceCulture);
            }
        }
        
        public static string Palavra_Cidade_Selecione {
            get {
                return ResourceManager.GetString("Palavra_Cidade_Selecione", resourceCulture);
            }
        }
        
        public static string Palavra_Classificacao {
            get {
                return ResourceManager.GetString("Palavra_Classificacao", resourceCulture);
            }
        }
        
        public static string Palavra_Complemento {
            get {
                return ResourceManager.GetString("Palavra_Complemento", resourceCulture);
            }
        }
        
        public static string Palavra_Confirmar {
            get {
                return ResourceManager.GetString("Palavra_Confirmar", resourceCulture);
            }
        }
        
        public static string Palavra_Confirmar_endereco {
            get {
                return ResourceManager.GetString("Palavra_Confirmar_endereco", resourceCulture);
            }
        }
        
        public static string Palavra_Consumir {
            get {
                return ResourceManager.GetString("Palavra_Consumir", resourceCulture);
            }
        }
        
        public static string Palavra_Consumir_local {
            get {
                return ResourceManager.GetString("Palavra_Consumir_local", resourceCulture);
            }
        }
        
        public static string Palavra_CupomDesconto {
            get {
                return ResourceManager.GetString("Palavra_CupomDesconto", resourceCulture);
            }
        }
        
        public static string Palavra_Cupons {
            get {
                return ResourceManager.GetString("Palavra_Cupons", resourceCulture);
            }
        }
        
        public static string Palavra_DataNascimento {
            get {
                return ResourceManager.GetString("Palavra_DataNascimento", resourceCulture);
            }
        }
        
        public static string Palavra_Delivery {
            get {
                return ResourceManager.GetString("Palavra_Delivery", resourceCulture);
            }
        }
        
        public static string Palavra_Deslogar_Sair {
            get {
                return ResourceManager.GetString("Palavra_Deslogar_Sair", resourceCulture);
            }
        }
        
        public static string Palavra_Detalhes_Pedido {
            get {
                return ResourceManager.GetString("Palavra_Detalhes_Pedido", resourceCulture);
            }
        }
        
        public static string Palavra_Dia {
            get {
                return ResourceManager.GetString("Palavra_Dia", resourceCulture);
            }
        }
        
        public static string Palavra_Email {
            get {
                return ResourceManager.GetString("Palavra_Email", resourceCulture);
            }
        }
        
        public static string Palavra_Endereco {
            get {
                return ResourceManager.GetString("Palavra_Endereco", resourceCulture);
            }
        }
        
        public static string Palavra_Endereco_nao_definido {
            get {
                return ResourceManager.GetString("Palavra_Endereco_nao_definido", resourceCulture);
            }
        }
        
        public static string Palavra_Entrar {
            get {
                return ResourceManager.GetString("Palavra_Entrar", resourceCulture);
            }
        }
        
        public static string Palavra_Entre {
            get {
                return ResourceManager.GetString("Palavra_Entre", resourceCulture);
            }
        }
        
        public static string Palavra_entrega {
            get {
                return ResourceManager.GetString("Palavra_entrega", resourceCulture);
            }
        }
        
        public static string Palavra_Entregar_em {
            get {
                return ResourceManager.GetString("Palavra_Entregar_em", resourceCulture);
            }
        }
        
        public static string Palavra_Enviar {
            get {
                return ResourceManager.GetString("Palavra_Enviar", resourceCulture);
            }
        }
        
        public static string Palavra_Escolha {
            get {
                return ResourceManager.GetString("Palavra_Escolha", resourceCulture);
            }
        }
        
        public static string Palavra_Escolha_sua_opcao {
            get {
                return ResourceManager.GetString("Palavra_Escolha_sua_opcao", resourceCulture);
            }
        }
        
        public static string Palavra_Escolha_uma_opcao {
            get {
                return ResourceManager.GetString("Palavra_Escolha_uma_opcao", resourceCulture);
            }
        }
        
        public static string Palavra_estabelecimento {
            get {
                return ResourceManager.GetString("Palavra_estabelecimento", resourceCulture);
            }
        }
        
        public static string Palavra_Estado {
            get {
                return ResourceManager.GetString("Palavra Estado", resourceCulture);
            }
        }
        
        public static string Palavra_Fechado_Agendar_Pedido {
            get {
                return ResourceManager.GetString("Palavra_Fechado_Agendar_Pedido", resourceCulture);
            }
        }
        
        public static string Palavra_Fechado_para_pedidos {
            get {
                return ResourceManager.GetString("Palavra_Fechado_para_pedidos", resourceCulture);
            }
        }
        
        public static string Palavra_Fidelidade {
            get {
                return ResourceManager.GetString("Palavra_Fidelidade", resourceCulture);
            }
        }
        
        public static string Palavra_Gratis {
            get {
                return ResourceManager.GetString("Palavra_Gratis", resourceCulture);
            }
        }
        
        public static string Palavra_hoje {
            get {
                return ResourceManager.GetString("Palavra_hoje", resourceCulture);
            }
        }
        
        public static string Palavra_Hora {
            get {
                return ResourceManager.GetString("Palavra_Hora", resourceCulture);
            }
        }
        
        public static string Palavra_Insira_um_endereco_aqui {
            get {
                return ResourceManager.GetString("Palavra_Insira_um_endereco_aqui", resourceCulture);
            }
        }
        
        public static string Palavra_item {
            get {
                return ResourceManager.GetString("Palavra_item", resourceCulture);
            }
        }
        
        public static string Palavra_itens {
            get {
                return ResourceManager.GetString("Palavra_itens", resourceCulture);
            }
        }
        
        public static string Palavra_Lojas {
            get {
                return ResourceManager.GetString("Palavra_Lojas", resourceCulture);
            }
        }
        
        public static string Palavra_Menu {
            get {
                return ResourceManager.GetString("Palavra_Menu", resourceCulture);
            }
        }
        
        public static string Palavra_Meus_Dados {
            get {
                return ResourceManager.GetString("Palavra_Meus_Dados", resourceCulture);
            }
        }
        
        public static string Palavra_Meus_Enderecos {
            get {
                return ResourceManager.GetString("Palavra_Meus_Enderecos", resourceCulture);
            }
        }
        
        public static string Palavra_Minimo {
            get {
                return ResourceManager.GetString("Palavra_Minimo", resourceCulture);
            }
        }
        
        public static string Palavra_na {
            get {
                return ResourceManager.GetString("Palavra_na", resourceCulture);
            }
        }
        
        public static string Palavra_Nao_tenho {
            get {
                return ResourceManager.GetString("Palavra_Nao_tenho", resourceCulture);
            }
        }
        
        public static string Palavra_no_maximo {
            get {
                return ResourceManager.GetString("Palavra_no_maximo", resourceCulture);
            }
        }
        
        public static string Palavra_no_minimo {
            get {
                return ResourceManager.GetString("Palavra_no_minimo", resourceCulture);
            }
        }
        
        public static string Palavra_Nome {
            get {
                return ResourceManager.GetString("Palavra_Nome", resourceCulture);
            }
        }
        
        public static string Palavra_Nome_Completo {
            get {
                return ResourceManager.GetString("Palavra_Nome_Completo", resourceCulture);
            }
        }
        
        public static string Palavra_Numero {
            get {
                return ResourceManager.GetString("Palavra_Numero", resourceCulture);
            }
        }
        
        public static string Palavra_Obrigatorio {
            get {
                return ResourceManager.GetString("Palavra_Obrigatorio", resourceCulture);
            }
        }
        
        public static string Palavra_Observacao {
            get {
                return ResourceManager.GetString("Palavra_Observacao", resourceCulture);
            }
        }
        
        public static string Palavra_Observacoes {
            get {
                return ResourceManager.GetString("Palavra_Observacoes", resourceCulture);
            }
        }
        
        public static string Palavra_Ola {
            get {
                return ResourceManager.GetString("Palavra_Ola", resourceCulture);
            }
        }
        
        public static string Palavra_Opcao {
            get {
                return ResourceManager.GetString("Palavra_Opcao", resourceCulture);
            }
        }
        
        public static string Palavra_Opcoes {
            get {
                return ResourceManager.GetString("Palavra_Opcoes", resourceCulture);
            }
        }
        
        public static string Palavra_Opcoes_entrega {
            get {
                return ResourceManager.GetString("Palavra_Opcoes_entrega", resourceCulture);
            }
        }
        
        public static string Palavra_Opniao {
            get {
                return ResourceManager.GetString("Palavra_Opniao", resourceCulture);
            }
        }
        
        public static string Palavra_ou {
            get {
                return ResourceManager.GetString("Palavra_ou", resourceCulture);
            }
        }
        
        public static string Palavra_Pagamento {
            get {
                return ResourceManager.GetString("Palavra_Pagamento", resourceCulture);
            }
        }
        
        public static string Palavra_PagoOnline {
            get {
                return ResourceManager.GetString("Palavra_PagoOnline", resourceCulture);
            }
        }
        
        public static string Palavra_Pedido {
            get {
                return ResourceManager.GetString("Palavra_Pedido", resourceCulture);
            }
        }
        
        public static string Palavra_Pedidos {
            get {
                return ResourceManager.GetString("Palavra_Pedidos", resourceCulture);
            }
        }
        
        public static string Palavra_Pesquisar {
            get {
                return ResourceManager.GetString("Palavra_Pesquisar", resourceCulture);
            }
        }
        
        public static string Palavra_Pontos {
            get {
                return ResourceManager.GetString("Palavra_Pontos", resourceCulture);
            }
        }
        
        public static string Palavra_Prosseguir {
            get {
                return ResourceManager.GetString("Palavra_Prosseguir", resourceCulture);
            }
        }
        
        public static string Palavra_Razao_Social {
            get {
                return ResourceManager.GetString("Palavra_Razao_Social", resourceCulture);
            }
        }
        
        public static string Palavra_Referencia {
            get {
                return ResourceManager.GetString("Palavra_Referencia", resourceCulture);
            }
        }
        
        public static string Palavra_Retirada {
            get {
                return ResourceManager.GetString("Palavra_Retirada", resourceCulture);
            }
        }
        
        public static string Palavra_Retirar_em {
            get {
                return ResourceManager.GetString("Palavra_Retirar_em", resourceCulture);
            }
        }
        
        public static string Palavra_Selecionar {
            get {
                return ResourceManager.GetString("Palavra_Selecionar", resourceCulture);
            }
        }
        
        public static string Palavra_Selecione_um_item {
            get {
                return ResourceManager.GetString("Palavra_Selecione_um_item", resourceCulture);
            }
        }
        
        public static string Palavra_Senha {
            get {
                return ResourceManager.GetString("Palavra_Senha", resourceCulture);
            }
        }
        
        public static string Palavra_Seu_endereco {
            get {
                return ResourceManager.GetString("Palavra_Seu_endereco", resourceCulture);
            }
        }
        
        public static string Palavra_Status {
            get {
                return ResourceManager.GetString("Palavra_Status", resourceCulture);
            }
        }
        
        public static string Palavra_Status_Pedido {
            get {
                return ResourceManager.GetString("Palavra_Status_Pedido", resourceCulture);
            }
        }
        
        public static string Palavra_Subtotal {
            get {
                return ResourceManager.GetString("Palavra_Subtotal", resourceCulture);
            }
        }
        
        public static string Palavra_Telefone {
            get {
                return ResourceManager.GetString("Palavra_Telefone", resourceCulture);
            }
        }
        
        public static string Palavra_Telefone2 {
            get {
                return ResourceManager.GetString("Palavra_Telefone2", resourceCulture);
            }
        }
        
        public static string Palavra_Telefone3 {
            get {
                return ResourceManager.GetString("Palavra_Telefone3", resourceCulture);
            }
        }
        
        public static string Palavra_Total {
            get {
                return ResourceManager.GetString("Palavra_Total", resourceCulture);
            }
        }
        
        public static string Palavra_Totalizando {
            get {
                return ResourceManager.GetString("Palavra_Totalizando", resourceCulture);
            }
        }
        
        public static string Palavra_UF_Selecione {
            get {
                return ResourceManager.GetString("Palavra_UF_Selecione", resourceCulture);
            }
        }
        
        public static string Palavra_Usar {
            get {
                return ResourceManager.GetString("Palavra_Usar", resourceCulture);
            }
        }
        
        public static string Palavra_Ver_Cardapio {
            get {
                return ResourceManager.GetString("Palavra_Ver_Cardapio", resourceCulture);
            }
        }
        
        public static string Palavra_Ver_Mais {
            get {
                return ResourceManager.GetString("Palavra_Ver_Mais", resourceCulture);
            }
        }
        
        public static string Palavra_Voltar {
            get {
                return ResourceManager.GetString("Palavra_Voltar", resourceCulture);
            }
        }
        
        public static string Palavraa_Previsao_de {
            get {
                return ResourceManager.GetString("Palavraa_Previsao_de", resourceCulture);
            }
        }
        
        public static string PedidoDetalhe_MensagemAgendamento {
            get {
                return ResourceManager.GetString("PedidoDetalhe_MensagemAgendamento", resourceCulture);
            }
        }
        
        public static string Pergunta_Instrucoes_Entre {
            get {
                return ResourceManager.GetString("Pergunta_Instrucoes_Entre", resourceCulture);
            }
        }
        
        public static string Pergunta_Instrucoes_Maximo {
            get {
                return ResourceManager.GetString("Pergunta_Instrucoes_Maximo", resourceCulture);
            }
        }
        
        public static string Pergunta_Instrucoes_Minimo {
            get {
                return ResourceManager.GetString("Pergunta_Instrucoes_Minimo", resourceCulture);
            }
        }
    }
}
