/*
 * Holds a connection string, a provider name and a logging flag as settable properties, built
 * either empty or from a connection string.
 */
namespace Consumer.ServiceAbstractions
{
    public class DbAccessSettings
    {
        public string ConnectionString { get; set; }
        public string ProviderName { get; set; }

        public bool WriteLog { get; set; }

        public DbAccessSettings()
        {
        }

        /// <summary>
        /// Sets only ConnectionString; ProviderName stays null and WriteLog stays false.
        /// </summary>
        public DbAccessSettings(string connectionString)
        {
            ConnectionString = connectionString;
        }
    }
}
