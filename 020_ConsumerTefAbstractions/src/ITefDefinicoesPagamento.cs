namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Operações: eAPoint, eATotalize, eACancelTotalize
    /// </summary>
    public interface ITefDefinicoesPagamento
    {
        /// <summary>
        ///     Codigo do Pedido da venda
        /// </summary>
        int CodigoPedido { get; set; }

        /// <summary>
        ///     Numero do caixa que a venda estar sendo realizada
        /// </summary>
        int CodigoCaixa { get; set; }

        /// <summary>
        ///     Forma de pagamento
        /// </summary>
        int CodigoFormaPagamento { get; set; }

        /// <summary>
        ///     Indica o valor da transação a ser paga. No caso de
        ///     Cancelamento total este campo pode ficar vazio ou ser
        ///     sempre zero, campo obrigatório.
        /// </summary>
        decimal Valor { get; set; }

        /// <summary>
        ///     Quantidade de Parcelas
        /// </summary>
        byte NumeroParcelas { get; set; }

        /// <summary>
        ///     Parametros adicionais que não tem campos separados
        /// </summary>
        ITefParametrosAdicionais Adicionais { get; set; }
    }
}
