/*
 * Holds the logger shared by derived services, which call it through ?. and so tolerate a null
 * logger.
 */
using Consumer.CommonObjects.Logging;

namespace DeliveryIntegration.Service.Didi.Services
{
    public abstract class DidiBaseService
    {
        protected readonly ILogger _logger;

        public DidiBaseService(ILogger logger)
        {
            _logger = logger;
        }
    }
}
