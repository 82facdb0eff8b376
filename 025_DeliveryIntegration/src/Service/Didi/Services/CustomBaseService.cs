/*
 * Base class that stores the constructor's logger for derived services such as CustomApiService.
 */
using Consumer.CommonObjects.Logging;

namespace DeliveryIntegration.Service.Didi.Services
{
  public abstract class CustomBaseService
  {
    protected readonly ILogger _logger;

    public CustomBaseService(ILogger logger)
    {
      _logger = logger;
    }
  }
}
