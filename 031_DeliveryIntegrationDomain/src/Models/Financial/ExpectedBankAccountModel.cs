/*
 * Bank account expected to receive a transfer, with the branch and account check digits kept apart
 * from their numbers as strings.
 */
namespace DeliveryIntegration.Domain.Models.Financial
{
    public class ExpectedBankAccountModel
    {
        public string BankNumber { get; set; }
        public string BankName { get; set; }
        public string BranchCode { get; set; }
        public string BranchCodeDigit { get; set; }
        public string AccountNumber { get; set; }
        public string AccountNumberDigit { get; set; }
    }
}
