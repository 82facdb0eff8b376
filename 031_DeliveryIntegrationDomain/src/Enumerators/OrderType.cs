/*
 * Order kinds 1 to 4; the upper-case members are aliases with the same values.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum OrderType
    {
        Delivery = 1,
        Takeout = 2,
        Indoor = 3,
        DineIn = 4,
        TAKEOUT = Takeout,
        INDOOR = Indoor,
        DINEIN = DineIn
    }
}
