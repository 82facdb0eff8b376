/*
 * Print item carrying one text value, Texto, for a QR code.
 */
namespace Consumer.Impressao.Itens
{
    public class QrCodeImpressao
    {
        public string Texto { get; set; }
    }
}
