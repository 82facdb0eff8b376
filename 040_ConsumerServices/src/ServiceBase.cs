using Consumer.CommonObjects.Logging;

namespace Consumer.Services
{
    /// <summary>
    /// Representa uma base para os serviços offline e online
    /// </summary>
    public abstract class ServiceBase : IServiceBase, ILoggable
    {
        /// <summary>
        /// Logger público
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Inicializar o serviço
        /// </summary>
        public virtual void Inicializar() { }
    }
}
