namespace CALVONO.Common.Fiscal
{
    /// <summary>
    /// Fiscal payment codes (FORMASPAGAMENTO.CODIGOFISCAL), written as tPag in the note. The card
    /// brands and the integration method have no tPag code; their values lie outside that range.
    /// </summary>
    public enum MeiosPgtoFiscal
    {
        cartaoCredito = 3,
        cartaoDebito = 4,
        cartaoLoja = 5,
        vale = 10,
        pix = 17,
        semPagamento = 90,
        outrosMeiosPgto = 99,
        visa = 101,
        mastercard = 102,
        credicard = 103,
        redeCompra = 104,
        metodoPagtoIntegracao = 105
    }
}
