using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services;
using Consumer.Services.Infra;

namespace Consumer.Services
{
    /// <summary>
    /// Auxiliar para criar contextos
    /// </summary>
    public static class UnitUtils
    {
        /// <summary>
        /// Criar com as credenciais correntes
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="dbSettings"></param>
        /// <returns></returns>
        public static IUnitOptions Create(ILogger logger, DbAccessSettings dbSettings)
        {
            // Null or empty connection strings are rejected here; a null dbSettings throws before
            // this check.
            if (string.IsNullOrEmpty(dbSettings.ConnectionString))
            {
                throw new RuleValidationException("String de conexão não definida");
            }

            return new UnitOptions(dbSettings)
            {
                Logger = logger
            };
        }
    }
}
