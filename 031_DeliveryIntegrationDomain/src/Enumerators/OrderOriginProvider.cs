/*
 * Origin codes are stored as short and are sparse: 0, 4, 6 to 15, and 1000. OpenDeliveryLogistics
 * and iFood are aliases for 10 and 4, not separate origins.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum OrderOriginProvider : short
    {
        Consumer = 0,
        MeldaNia = 6,
        Ifood = 4,
        UberEats = 7,
        Rappi = 8,
        Didi = 9,
        OpenDelivery = 10,
        Keeta = 11,
        AiQFome = 12,
        Anota = 13,
        Deliver = 14,
        Saipos = 15,
        OpenDeliveryLogistics = OpenDelivery,
        iFood = Ifood,
        CustomApi = 1000
    }
}
