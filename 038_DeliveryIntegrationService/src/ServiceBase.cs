/*
 * Abstract base for services that extends CustomTypeDescriptor and stores the injected logger for
 * derived classes.
 */
using Consumer.CommonObjects.Logging;
using DeliveryIntegration.Domain.Interfaces.Services;
using System.ComponentModel;

namespace DeliveryIntegration.Service
{
    public abstract class ServiceBase : CustomTypeDescriptor
    {

        protected readonly ILogger _logger;

        public ServiceBase(ILogger logger)
        {
            _logger = logger;
        }


    }
}
