/*
 * Counterproposal payload with an amount, extra minutes and a reason. AdditionalTimeInMinutes
 * reads as zero when unset.
 */
namespace DeliveryIntegration.Domain.Models.Handshake
{
    public class HandshakePlatformAlternativeMetadataModel
    {
        public HandshakePlatformAlternativeAmountModel Amount { get; set; }
        public int AdditionalTimeInMinutes { get; set; }
        public string AdditionalTimeReason { get; set; }
    }
}
