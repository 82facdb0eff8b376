/*
 * Merchant state codes run from 0 to 3, so the zero default is Ok.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum MerchantStatus
    {
        Ok = 0,
        Aviso = 1,
        Fechado = 2,
        Erro = 3
    }
}
