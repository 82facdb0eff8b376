/*
 * A plain class, not a Response, giving one campaign's id, name and type with decimal credit
 * earned and current balance.
 */
namespace MeldaNia.Provider.Models.Benefits
{
    public class LoyaltyCampaignExtractResponse
    {
        public long CampaignId { get; set; }

        public string CampaignName { get; set; }

        public string CampaignType { get; set; }

        public decimal CreditEarned { get; set; }

        public decimal CurrentBalance { get; set; }
    }
}
