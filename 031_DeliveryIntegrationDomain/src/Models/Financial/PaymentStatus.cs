namespace DeliveryIntegration.Domain.Models.Financial
{
    /// <summary>
    /// Payment status filter of the financial API, sent by name.
    /// </summary>
    public enum PaymentStatus
    {
        PENDING,
        PAID
    }
}
