/*
 * Holds Cielo merchant credentials and an anti-fraud risk threshold.
 */
namespace MeldaNia.Dto
{
    public class MdPagamentoOnlineCieloDto
    {
        public string MerchantId { get; set; }
        public string MerchantKey { get; set; }
        public int AntiFraudeLimiteRisco { get; set; }
    }
}
