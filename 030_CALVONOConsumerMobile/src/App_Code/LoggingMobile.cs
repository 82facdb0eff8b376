using Consumer.CommonObjects.Logging;

namespace CALVONO.Consumer.Mobile.App_Code
{
    /// <summary>
    /// Loggers por área; o SmartDelivery escreve no log do mobile.
    /// </summary>
    internal static class LoggingMobile
    {
        public static ILogger SmartDeliveryLogger => AppFacade.Logger;
    }
}
