/*
 * Declares a unit carrying a settable logger and settable unit options.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services;
namespace Consumer.Services.Infra
{
    public interface IServiceUnit
    {
        ILogger Logger { get; set; }
        IUnitOptions Options { get; set; }
    }
}
