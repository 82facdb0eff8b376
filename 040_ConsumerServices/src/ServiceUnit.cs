using Consumer.ServiceAbstractions.Services;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services
{
    /// <summary>
    /// Representa um serviço com o contexto fornecedor
    /// </summary>
    public abstract class ServiceUnit : ServiceBase
    {
        private ServiceCreator creator;

        /// <summary>
        /// Opções da unidade
        /// </summary>
        public IUnitOptions Options { get; internal set; }

        /// <summary>
        /// Fábrica de serviços
        /// </summary>
        public IServiceFactory SrvFactory { get; internal set; }

        /// <summary>
        /// Referência para criador de serviços composto na unidade
        /// </summary>
        public ServiceCreator SrvCreator
        {
            // Created lazily on first access and then reused, so later changes to Options do not
            // reach it. Options must be set before the first read.
            get
            {
                if (creator == null)
                {
                    creator = new ServiceCreator(Logger, Options.DbSettings);
                }

                return creator;
            }
        }

        public ServiceUnit()
        {
        }

        /// <summary>
        /// Testar a conexão com o banco de dados
        /// </summary>
        /// <returns></returns>
        protected bool TestarConexao()
        {
            try
            {
                // Any exception, including a missing Options or Unit, is logged and reported as a
                // failed connection.
                return Options.Unit.Util.TestarConexao(Logger);
            }
            catch (System.Exception ex)
            {
                Logger?.WriteException(ex);
                return false;
            }
        }
    }
}
