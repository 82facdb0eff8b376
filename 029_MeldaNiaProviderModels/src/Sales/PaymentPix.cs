/*
 * Pix payment data: two ids, plus an image and a payload held as strings named as base64.
 */
namespace MeldaNia.Provider.Models.Sales
{
    public class PaymentPix
    {
        public string PixId { get; set; }
        
        public string PixTransactionId { get; set; }

        public string PixImageInBase64 { get; set; }

        public string PixPayloadInBase64 { get; set; }
    }
}
