/*
 * Links a coupon, through CouponId, to a merchant item given both as a numeric code and a string
 * id.
 */
namespace MeldaNia.Provider.Models.Benefits
{
    public class CouponItem
    {
        public int Id { get; set; }

        public int CouponId { get; set; }

        public long MerchantItemCode { get; set; }

        public string MerchantItemId { get; set; }

        public string ExternalId { get; set; }
    }
}
