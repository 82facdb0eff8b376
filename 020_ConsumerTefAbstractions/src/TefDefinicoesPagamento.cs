namespace Consumer.TefAbstractions
{
    /// <summary>
    ///     Classe a ser implementada pelo Parceiro
    /// </summary>
    public class TefDefinicoesPagamento : ITefDefinicoesPagamento
    {
        /// <summary>
        ///     Codigo do Pedido da venda
        /// </summary>
        public int CodigoPedido { get; set; }

        /// <summary>
        ///     Numero do caixa que a venda estar sendo realizada
        /// </summary>
        public int CodigoCaixa { get; set; }

        /// <summary>
        ///     Forma de pagamento
        /// </summary>
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        ///     Valor da venda
        /// </summary>
        public decimal Valor { get; set; } = 0;

        /// <summary>
        ///     Quantidade de Parcelas
        /// </summary>
        public byte NumeroParcelas { get; set; } = 1;

        /// <summary>
        ///     Parametros adicionais que não tem campos separados
        /// </summary>
        public ITefParametrosAdicionais Adicionais { get; set; }
    }
}
