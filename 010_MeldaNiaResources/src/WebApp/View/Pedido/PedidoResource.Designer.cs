#pragma warning disable 1591

namespace MeldaNia.Resources.WebApp.View.Pedido {
    
    
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PedidoResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PedidoResource() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MeldaNia.Resources.WebApp.View.Pedido.PedidoResource", typeof(PedidoResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso de tipo de alta segurança.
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
        
        public static string Cardapio_CardapioItem_Observacoes_PlaceHolder {
            get {
                return ResourceManager.GetString("Cardapio_CardapioItem_Observacoes_PlaceHolder", resourceCulture);
            }
        }
        
        public static string Cardapio_Itens_Combo_Titulo {
            get {
                return ResourceManager.GetString("Cardapio_Itens_Combo_Titulo", resourceCulture);
            }
        }
        
        public static string Cardapio_Mensagem_cobrar_maior_valor {
            get {
                return ResourceManager.GetString("Cardapio_Mensagem_cobrar_maior_valor", resourceCulture);
            }
        }
        
        public static string Cardapio_Mensagem_Observacao {
            get {
                return ResourceManager.GetString("Cardapio_Mensagem_Observacao", resourceCulture);
            }
        }
        
        public static string Cardapio_Produto_Partes_Personalizar_sabores {
            get {
                return ResourceManager.GetString("Cardapio_Produto_Partes_Personalizar_sabores", resourceCulture);
            }
        }
        
        public static string Cardapio_Produto_QuantidadeMaxima_sabor {
            get {
                return ResourceManager.GetString("Cardapio_Produto_QuantidadeMaxima_sabor", resourceCulture);
            }
        }
        
        public static string Cardapio_Produto_QuantidadeMaxima_sabores {
            get {
                return ResourceManager.GetString("Cardapio_Produto_QuantidadeMaxima_sabores", resourceCulture);
            }
        }
        
        public static string Cardapio_Quantidade_Mensagem {
            get {
                return ResourceManager.GetString("Cardapio_Quantidade_Mensagem", resourceCulture);
            }
        }
        
        public static string Cardapio_QuantidadeMaximaPartes {
            get {
                return ResourceManager.GetString("Cardapio_QuantidadeMaximaPartes", resourceCulture);
            }
        }
        
        public static string Cardapio_Selecione_um_tamanho {
            get {
                return ResourceManager.GetString("Cardapio_Selecione_um_tamanho", resourceCulture);
            }
        }
        
        public static string Carrinho_Adicionar_itens {
            get {
                return ResourceManager.GetString("Carrinho_Adicionar_itens", resourceCulture);
            }
        }
        
        public static string Carrinho_Cupom_aplicado {
            get {
                return ResourceManager.GetString("Carrinho_Cupom_aplicado", resourceCulture);
            }
        }
        
        public static string Carrinho_Desconto_de {
            get {
                return ResourceManager.GetString("Carrinho_Desconto_de", resourceCulture);
            }
        }
        
        public static string Carrinho_Digite_codigo_cupom {
            get {
                return ResourceManager.GetString("Carrinho_Digite_codigo_cupom", resourceCulture);
            }
        }
        
        public static string Checkout_Adicionar_Mais_Itens {
            get {
                return ResourceManager.GetString("Checkout_Adicionar_Mais_Itens", resourceCulture);
            }
        }
        
        public static string Checkout_Entrar_Criar {
            get {
                return ResourceManager.GetString("Checkout_Entrar_Criar", resourceCulture);
            }
        }
        
        public static string Checkout_ENVIAR_PEDIDO {
            get {
                return ResourceManager.GetString("Checkout_ENVIAR_PEDIDO", resourceCulture);
            }
        }
        
        public static string Checkout_EscolherAgendamento {
            get {
                return ResourceManager.GetString("Checkout_EscolherAgendamento", resourceCulture);
            }
        }
        
        public static string Checkout_FechadoAgendarPedido {
            get {
                return ResourceManager.GetString("Checkout_FechadoAgendarPedido", resourceCulture);
            }
        }
        
        public static string Checkout_Pagar_na_entrega {
            get {
                return ResourceManager.GetString("Checkout_Pagar_na_entrega", resourceCulture);
            }
        }
        
        public static string Checkout_Pagar_pelo {
            get {
                return ResourceManager.GetString("Checkout_Pagar_pelo", resourceCulture);
            }
        }
        
        public static string Checkout_Possui_conta_ou_deseja_criar {
            get {
                return ResourceManager.GetString("Checkout_Possui_conta_ou_deseja_criar", resourceCulture);
            }
        }
        
        public static string Checkout_Ver_Taxa_Entrega {
            get {
                return ResourceManager.GetString("Checkout_Ver_Taxa_Entrega", resourceCulture);
            }
        }
        
        public static string ComboItem_Mensagem_observacoes_relativas {
            get {
                return ResourceManager.GetString("ComboItem_Mensagem_observacoes_relativas", resourceCulture);
            }
        }
        
        public static string CreditCard_Brand {
            get {
                return ResourceManager.GetString("CreditCard_Brand", resourceCulture);
            }
        }
        
        public static string CreditCard_CardNumber {
            get {
                return ResourceManager.GetString("CreditCard_CardNumber", resourceCulture);
            }
        }
        
        public static string CreditCard_CodigoBandeira {
            get {
                return ResourceManager.GetString("CreditCard_CodigoBandeira", resourceCulture);
            }
        }
        
        public static string CreditCard_CodigoBandeira_Error {
            get {
                return ResourceManager.GetString("CreditCard_CodigoBandeira_Error", resourceCulture);
            }
        }
        
        public static string CreditCard_ExpirationDate {
            get {
                return ResourceManager.GetString("CreditCard_ExpirationDate", resourceCulture);
            }
        }
        
        public static string CreditCard_Holder {
            get {
                return ResourceManager.GetString("CreditCard_Holder", resourceCulture);
            }
        }
        
        public static string CreditCard_HolderMainDocument {
            get {
                return ResourceManager.GetString("CreditCard_HolderMainDocument", resourceCulture);
            }
        }
        
        public static string CreditCard_MaskedCardNumber {
            get {
                return ResourceManager.GetString("CreditCard_MaskedCardNumber", resourceCulture);
            }
        }
        
        public static string CreditCard_SalvarCartao {
            get {
                return ResourceManager.GetString("CreditCard_SalvarCartao", resourceCulture);
            }
        }
        
        public static string CreditCard_SecurityCode {
            get {
                return ResourceManager.GetString("CreditCard_SecurityCode", resourceCulture);
            }
        }
        
        public static string Cupons_CuponsDeDesconto {
            get {
                return ResourceManager.GetString("Cupons_CuponsDeDesconto", resourceCulture);
            }
        }
        
        public static string Cupons_Desconto {
            get {
                return ResourceManager.GetString("Cupons_Desconto", resourceCulture);
            }
        }
        
        public static string Cupons_DisponivelNosDias {
            get {
                return ResourceManager.GetString("Cupons_DisponivelNosDias", resourceCulture);
            }
        }
        
        public static string Cupons_NaoHaCupons {
            get {
                return ResourceManager.GetString("Cupons_NaoHaCupons", resourceCulture);
            }
        }
        
        public static string Cupons_Titulo_Disponibilidade {
            get {
                return ResourceManager.GetString("Cupons_Titulo_Disponibilidade", resourceCulture);
            }
        }
        
        public static string Cupons_Usar {
            get {
                return ResourceManager.GetString("Cupons_Usar", resourceCulture);
            }
        }
        
        public static string Cupons_VoltarCardapio {
            get {
                return ResourceManager.GetString("Cupons_VoltarCardapio", resourceCulture);
            }
        }
        
        public static string Enviado_Como_chegar {
            get {
                return ResourceManager.GetString("Enviado_Como_chegar", resourceCulture);
            }
        }
        
        public static string Enviado_Copiar_Chave_Pix {
            get {
                return ResourceManager.GetString("Enviado_Copiar_Chave_Pix", resourceCulture);
            }
        }
        
        public static string Enviado_Detalhes_Pedido {
            get {
                return ResourceManager.GetString("Enviado_Detalhes_Pedido", resourceCulture);
            }
        }
        
        public static string Enviado_Ligar_estabelecimento {
            get {
                return ResourceManager.GetString("Enviado_Ligar_estabelecimento", resourceCulture);
            }
        }
        
        public static string Enviado_Mensagem_Aguarde_status {
            get {
                return ResourceManager.GetString("Enviado_Mensagem_Aguarde_status", resourceCulture);
            }
        }
        
        public static string Enviado_Mensagem_Pix {
            get {
                return ResourceManager.GetString("Enviado_Mensagem_Pix", resourceCulture);
            }
        }
        
        public static string Enviado_Titulo_Pedido_Realizado {
            get {
                return ResourceManager.GetString("Enviado_Titulo_Pedido_Realizado", resourceCulture);
            }
        }
        
        public static string Envio_Pedido_encerrado {
            get {
                return ResourceManager.GetString("Envio_Pedido_encerrado", resourceCulture);
            }
        }
        
        public static string EstabelecimentoFechado_Mensagem_Nao_possivel_enviar_pedido {
            get {
                return ResourceManager.GetString("EstabelecimentoFechado_Mensagem_Nao_possivel_enviar_pedido", resourceCulture);
            }
        }
        
        public static string EstabelecimentoFechado_Titulo {
            get {
                return ResourceManager.GetString("EstabelecimentoFechado_Titulo", resourceCulture);
            }
        }
        
        public static string Fidelidade_Mensagem_Saldo_Atual {
            get {
                return ResourceManager.GetString("Fidelidade_Mensagem_Saldo_Atual", resourceCulture);
            }
        }
        
        public static string Fidelidade_Saldo_Atual {
            get {
                return ResourceManager.GetString("Fidelidade_Saldo_Atual", resourceCulture);
            }
        }
        
        public static string PagueOnline_Esquecer_cartao {
            get {
                return ResourceManager.GetString("PagueOnline_Esquecer_cartao", resourceCulture);
            }
        }
        
        public static string PagueOnline_Mensagem_Comprar_cartao_salvo {
            get {
                return ResourceManager.GetString("PagueOnline_Mensagem_Comprar_cartao_salvo", resourceCulture);
            }
        }
        
        public static string PagueOnline_Mensagem_Salvar_cartao {
            get {
                return ResourceManager.GetString("PagueOnline_Mensagem_Salvar_cartao", resourceCulture);
            }
        }
        
        public static string PagueOnline_Mensagem_Utilizar_outro_cartao {
            get {
                return ResourceManager.GetString("PagueOnline_Mensagem_Utilizar_outro_cartao", resourceCulture);
            }
        }
        
        public static string PagueOnline_Selecione_Bandeira {
            get {
                return ResourceManager.GetString("PagueOnline_Selecione_Bandeira", resourceCulture);
            }
        }
        
        public static string Palavra_Adicionais {
            get {
                return ResourceManager.GetString("Palavra_Adicionais", resourceCulture);
            }
        }
        
        public static string Palavra_Aplicar {
            get {
                return ResourceManager.GetString("Palavra_Aplicar", resourceCulture);
            }
        }
        
        public static string Palavra_Campanha {
            get {
                return ResourceManager.GetString("Palavra_Campanha", resourceCulture);
            }
        }
        
        public static string Palavra_CPF {
            get {
                return ResourceManager.GetString("Palavra_CPF", resourceCulture);
            }
        }
        
        public static string Palavra_Cupons_Ativos {
            get {
                return ResourceManager.GetString("Palavra_Cupons_Ativos", resourceCulture);
            }
        }
        
        public static string Palavra_Desconto {
            get {
                return ResourceManager.GetString("Palavra_Desconto", resourceCulture);
            }
        }
        
        public static string Palavra_Ganhou {
            get {
                return ResourceManager.GetString("Palavra_Ganhou", resourceCulture);
            }
        }
        
        public static string Palavra_nesta_compra {
            get {
                return ResourceManager.GetString("Palavra_nesta_compra", resourceCulture);
            }
        }
        
        public static string Palavra_Ok {
            get {
                return ResourceManager.GetString("Palavra_Ok", resourceCulture);
            }
        }
        
        public static string Palavra_Ola {
            get {
                return ResourceManager.GetString("Palavra_Ola", resourceCulture);
            }
        }
        
        public static string Palavra_Pelo {
            get {
                return ResourceManager.GetString("Palavra_Pelo", resourceCulture);
            }
        }
        
        public static string Palavra_Principal {
            get {
                return ResourceManager.GetString("Palavra_Principal", resourceCulture);
            }
        }
        
        public static string Palavra_Regras_Cupom {
            get {
                return ResourceManager.GetString("Palavra_Regras_Cupom", resourceCulture);
            }
        }
        
        public static string Palavra_Remover {
            get {
                return ResourceManager.GetString("Palavra_Remover", resourceCulture);
            }
        }
        
        public static string Palavra_Resumo_Pedido {
            get {
                return ResourceManager.GetString("Palavra_Resumo_Pedido", resourceCulture);
            }
        }
        
        public static string Palavra_Selecione {
            get {
                return ResourceManager.GetString("Palavra_Selecione", resourceCulture);
            }
        }
        
        public static string Palavra_Taxa_Entrega {
            get {
                return ResourceManager.GetString("Palavra_Taxa_Entrega", resourceCulture);
            }
        }
        
        public static string Palavra_Trocar {
            get {
                return ResourceManager.GetString("Palavra_Trocar", resourceCulture);
            }
        }
        
        public static string Palavra_Voce {
            get {
                return ResourceManager.GetString("Palavra_Voce", resourceCulture);
            }
        }
        
        public static string Palavras_entre_as {
            get {
                return ResourceManager.GetString("Palavras_entre_as", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
