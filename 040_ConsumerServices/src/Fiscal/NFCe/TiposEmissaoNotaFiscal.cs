/*
 * Names where note issuing starts: order closing (0), the NFC-e screen (1) or the NF-e screen (2).
 */
namespace Consumer.Services.Fiscal.NFCe
{
    public enum TiposEmissaoNotaFiscal
    {
        FechamentoPedidoTela = 0,
        TelaEmissaoNFCe = 1,
        TelaEmissaoNFe = 2
    }
}
