/*
 * Contract requiring a readable, settable ILogger and a parameterless Inicializar method.
 */
using Consumer.CommonObjects.Logging;

namespace Consumer.Services
{
    public interface IServiceBase
    {
        ILogger Logger { get; set; }
        void Inicializar();
    }
}
