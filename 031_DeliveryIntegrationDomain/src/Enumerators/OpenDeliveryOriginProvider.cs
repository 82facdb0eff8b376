/*
 * Origin codes run from 1 to 3, with no zero member.
 */
namespace DeliveryIntegration.Domain.Enumerators
{
    public enum OpenDeliveryOriginProvider
    {
        PickNGo = 1,
        Logical = 2,
        Foody = 3
    }
}
