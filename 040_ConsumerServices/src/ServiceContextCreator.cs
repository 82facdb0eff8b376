using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;

namespace Consumer.Services
{
    /// <summary>
    /// Método estático para criar contextos
    /// </summary>
    public static class ServiceContextCreator
    {
        /// <summary>
        /// Cria um serviço de acordo com o service creator
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="creator"></param>
        /// <param name="inicializar"></param>
        /// <returns></returns>
        /// <exception cref="System.NullReferenceException"></exception>
        public static T CriarServico<T>(ServiceCreator creator, bool inicializar)
            where T : ServiceContext, new()
        {
            // Checked before building so no service is created without a database context; a null
            // creator throws before this check completes.
            if (creator.Db == null)
            {
                throw new System.NullReferenceException("Contexto não definido.");
            }

            var obj = new T()
            {
                Logger = creator.Logger,
                DbSettings = creator.DbSettings,
                Db = creator.Db,
                SrvCreator = creator,
            };

            // Each service gets its own factory built from the creator's settings, while the
            // database context is shared.
            obj.SrvFactory = new ServiceFactory(creator.Logger, creator.DbSettings);

            // Callers that must set properties first pass false and call Inicializar themselves.
            if (inicializar)
            {
                obj.Inicializar();
            }

            return obj;
        }
    }
}
