/*
 * Summarizes reviews as total and valid counts plus an overall score.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Reviews
{
    public class Summary
    {
        public int totalReviewsCount { get; set; }
        public int validReviewsCount { get; set; }
        public double score { get; set; }
    }
}
