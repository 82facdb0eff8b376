/*
 * Names the integer buy-mode codes: Single is 0 and Multi is 1.
 */
namespace DeliveryIntegration.Service.Didi.Models.Menus
{
    public static class BuyModes
    {
        public static int Single => 0;

        public static int Multi => 1;
    }
}
