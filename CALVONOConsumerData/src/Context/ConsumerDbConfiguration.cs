using System.Data.Entity;
using EntityFramework.Firebird;
using FirebirdSql.Data.FirebirdClient;

namespace CALVONO.Consumer.Data.Context
{
    /// <summary>
    /// Registra o provedor Firebird do Entity Framework em código, sem app.config.
    /// </summary>
    public class ConsumerDbConfiguration : DbConfiguration
    {
        public ConsumerDbConfiguration()
        {
            SetProviderServices(FbProviderServices.ProviderInvariantName, FbProviderServices.Instance);
            SetProviderFactory(FbProviderServices.ProviderInvariantName, FirebirdClientFactory.Instance);
            SetDatabaseInitializer<ConsumerContext>(null);
        }
    }
}
