/*
 * Builds services that share one `UnitOptions`, created in the constructor from the logger and
 * database settings. `CriarUnitService` creates any `IServiceUnit` with a parameterless
 * constructor and injects the logger and options. Passing null options falls back to the factory's
 * shared instance.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Geral;

namespace Consumer.Services.Infra
{
    public class InfraServiceFactory : IInfraServiceFactory
    {
        private readonly IUnitOptions options;

        public ILogger Logger { get; private set; }

        public DbAccessSettings DbSettings { get; private set; }

        public InfraServiceFactory(ILogger logger, string connectionString)
        {
            // `Logger` must be assigned before `CreateUnitInternal` runs, because that method
            // copies it into the new `UnitOptions`.
            Logger = logger;
            // Settings built from a bare connection string always turn off EF SQL logging to the
            // console.
            DbSettings = new DbAccessSettings { ConnectionString = connectionString, WriteLog = false };
            options = CreateUnitInternal();
        }

        public InfraServiceFactory(ILogger logger, DbAccessSettings dbSettings)
        {
            Logger = logger;
            DbSettings = dbSettings;
            options = CreateUnitInternal();
        }

        private UnitOptions CreateUnitInternal()
        {
            return new UnitOptions(DbSettings) { Logger = Logger };
        }

        protected T CriarUnitService<T>(IUnitOptions options) where T: IServiceUnit, new()
        {
            // Example: `CriarDbService(null)` uses the factory's shared options, while a non-null
            // argument replaces them for that service only.
            IUnitOptions delegarOpcoes = options ?? this.options;
            T ret = new T() { Logger = Logger, Options = delegarOpcoes };
            return ret;
        }

        public IDbService CriarDbService(IUnitOptions options)
        {
            return CriarUnitService<DbService>(options);
        }
    }
}
