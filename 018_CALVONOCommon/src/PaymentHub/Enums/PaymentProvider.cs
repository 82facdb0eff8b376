namespace CALVONO.Common.PaymentHub.Enums
{
    /// <summary>
    /// Id do provedor no PaymentHub (PaymentProviderId).
    /// </summary>
    public enum PaymentProvider
    {
        Cielo = 1,
        PagSeguro = 2
    }
}
