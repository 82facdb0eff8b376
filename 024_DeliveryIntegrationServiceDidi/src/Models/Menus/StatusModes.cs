/*
 * Maps Available to 1 and Unavailable to 2; zero has no name here.
 */
namespace DeliveryIntegration.Service.Didi.Models.Menus
{
    public static class StatusModes
    {
        public static int Available => 1;

        public static int Unavailable => 2;
    }
}
