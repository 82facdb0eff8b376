/*
 * Payment method codes, stored as short, for the column named in the summary below. The base codes
 * are 1 to 5, 10 to 29, and 99, and many later members only alias them. Casting a stored 99 back
 * may therefore print Outros, Carteira or OutrasFormasPag, so compare values, not ToString
 * results.
 */
namespace DeliveryIntegration.Domain.EnumsConsumer
{
    /// <summary>
    /// Tabela Firebird.PEDIDOSPAGAMENTO campo Codigoformapagamento
    /// </summary>
    public enum FormasPagamento : short
    {
        Dinheiro = 1,
        Cheque = 2,
        CartaoCredito = 3,
        CartaoDebito = 4,
        CreditoLoja = 5,
        ValeAlimentacao = 10,
        ValeRefeicao = 11,
        ValePresente = 12,
        ValeCombustivel = 13,
        CieloOnline = 15,
        PagSeguroOnline = 16,
        DepositoBancario = 17,
        PixPagtoInstantaneo = 18,
        TransferenciaBancaria = 19,
        ProgramaFidelidade = 20,
        iFoodOnline = 14,
        PixOnline = 21,
        DidiFoodOnline = 22,
        Outros = 99,
        Credito = CartaoCredito,
        Debito = CartaoDebito,
        VoucherRefeicao = ValeRefeicao,
        Voucher = ValePresente,
        Carteira = Outros,
        PagamentoOnline = DidiFoodOnline,
        Deposito = DepositoBancario,
        ChequeOnLine = Cheque,
        ValeAbastecimento = ValeCombustivel,
        PIX_QRCODE = PixPagtoInstantaneo,
        CartaoFidelidade = ProgramaFidelidade,
        OutrasFormasPag = Outros,
        /// <summary>
        /// From 23 on, the codes are new values, not aliases: FPCartaoCredito (23) differs from
        /// CartaoCredito (3), and FPCartaoDebito (24) differs from CartaoDebito (4).
        /// </summary>
        FPCartaoCredito = 23,
        FPCartaoDebito = 24,
        ChequeOffline = 25,
        Boleto = 26,
        ValorOnlinePayment = 27,
        GoodCardPaySC = 28,
        CashDisplacement = 29
    }
}
