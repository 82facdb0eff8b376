/*
 * Maps Required to 1 and NotRequired to 2; zero has no name here.
 */
namespace DeliveryIntegration.Service.Didi.Models.Menus
{
    public static class RequiredModes
    {
        public static int Required => 1;

        public static int NotRequired => 2;
    }
}
