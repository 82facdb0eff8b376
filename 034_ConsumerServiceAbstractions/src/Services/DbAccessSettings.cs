/*
 * Carries a database connection string and a WriteLog flag, both freely settable.
 */
namespace Consumer.ServiceAbstractions.Services
{
    public class DbAccessSettings
    {
        public string ConnectionString { get; set; }
        public bool WriteLog { get; set; }
    }
}
