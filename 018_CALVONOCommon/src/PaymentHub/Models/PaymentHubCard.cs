/*
 * Card data sent inside sale requests and returned by PaymentHubApi.GetSavedCard, holding either
 * raw card details or a token, plus flags for saving and fraud analysis.
 */
using CALVONO.Common.PaymentHub.Enums;

namespace CALVONO.Common.PaymentHub.Models
{
    public class PaymentHubCard
    {        
        public string Number { get; set; }
        public string SecurityCode { get; set; }
        public string Brand { get; set; }
        public string HolderName { get; set; }
        public string HolderDocument { get; set; }
        public int ExpireMonth { get; set; }
        public int ExpireYear { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// Defaults to true, so a card built without setting this asks only for authorization.
        /// </summary>
        public bool AuthorizeOnly { get; set; } = true;
        public bool SaveCard { get; set; }
        public bool SavedCard { get; set; }
        public bool ExecuteFraudAnalysis { get; set; }
        public int FraudAnalysisScore { get; set; }
        public PaymentProvider PaymentProviderId { get; set; }
    }
}
