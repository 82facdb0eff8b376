/*
 * Abstract base that keeps a logger for subclasses and derives from CustomTypeDescriptor, adding
 * nothing else.
 */
using System.ComponentModel;
using Consumer.CommonObjects.Logging;

namespace DeliveryIntegration.Service
{
    public abstract class IFoodServiceBase : CustomTypeDescriptor
    {
        protected readonly ILogger _logger;

        public IFoodServiceBase(ILogger logger)
        {
            _logger = logger;
        }
    }
    
}
