namespace Consumer.TefAbstractions
{
    /// <summary>
    /// Every field except Retorno is nullable, so null means the operation never reached that step.
    /// </summary>
    public class TefRespostaOperacao
    {
        public long? IDTransacao { get; set; }

        /// <summary>
        /// Defaults to Nenhum (1) and not Sucesso (0), so a result that is never filled in does not
        /// read as a success.
        /// </summary>
        public RetornosTransacao Retorno { get; set; } = RetornosTransacao.Nenhum;

        /// <summary>
        ///     Pagamento: True: Transação Compravada sem erros
        /// </summary>
        public bool? GerouTransacaoValida { get; set; }

        /// <summary>
        ///     Pagamento: Pendente no Provedor
        /// </summary>
        public long? IDTransacaoPendente { get; set; }

        /// <summary>
        ///     Pagamento: Local para gravar o CodigoPagamento da tabela [Pagamentos]
        /// </summary>
        public int? CodigoPagamento { get; set; }


        /// <summary>
        /// The printed receipt text for the customer, which may be null.
        /// </summary>
        public string ComprovanteCliente { get; set; }
    }
}
