/*
 * Expected transfer date, kept as text, and the account expected to receive the transfer.
 */
namespace DeliveryIntegration.Domain.Models.Financial
{
    public class TransferModel
    {
        public string ExpectedTransferDate { get; set; }
        public ExpectedBankAccountModel ExpectedBankAccountModel { get; set; }
    }
}
