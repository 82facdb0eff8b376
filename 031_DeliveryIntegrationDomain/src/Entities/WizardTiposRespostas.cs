namespace CALVONO.Consumer.Data.Entities
{
    /// <summary>
    /// Tipos de resposta das perguntas do wizard de produtos, pela primeira opção da pergunta
    /// (WIZARDPERGUNTAS.TipoResposta, PerguntaService). Os outros nomes são os que cada tela usa
    /// para o mesmo tipo.
    /// </summary>
    public enum WizardTiposRespostas
    {
        /// <summary>Pergunta sem opções.</summary>
        TipoTexto = 0,

        /// <summary>Opção sem produto: observação do item.</summary>
        TipoNenhum = 1,

        /// <summary>Opção com produto (tipo Produto ou Produto por Tamanho): outro produto.</summary>
        TipoProduto = 2,

        /// <summary>Opção com produto do tipo Complemento: complemento do item.</summary>
        TipoTamanho = 3,

        Preferencia = TipoNenhum,
        PDV_WIZARD_TIPORESPOSTA_OBSERVACAO = TipoNenhum,

        Normal = TipoProduto,
        ProdutoPrincipal = TipoProduto,
        OpcaoExtra = TipoProduto,
        ItemComExtra = TipoProduto,
        PDV_WIZARD_TIPORESPOSTA_PRODUTO = TipoProduto,

        MultiplosItens = TipoTamanho,
        ProdutoComplemento = TipoTamanho,
        Complemento = TipoTamanho,
        TamanhoUnico = TipoTamanho,
        PDV_WIZARD_TIPORESPOSTA_COMPLEMENTO = TipoTamanho
    }
}
