namespace Consumer.Services.V20
{
    using Consumer.CommonObjects.Logging;
    using Consumer.ServiceAbstractions;
    using Consumer.ServiceAbstractions.Services;

    /// <summary>
    /// Adaptado da versão V2.0
    /// </summary>
    public abstract class HubService : IHubService, ILoggable
    {
        /// <summary>
        /// Verifica se os recursos desta instância já foram liberados
        /// </summary>
        protected bool disposed = false;

        /// <summary>
        /// Fábrica de serviços a serem injetados na classe de serviço
        /// </summary>
        public IServiceFactory Factory { get; set; }

        /// <summary>
        /// Objeto de log da classe de serviço
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Parâmetros de acesso ao banco de dados
        /// </summary>
        public DbAccessSettings DbSettings { get; set; }
    }
}
