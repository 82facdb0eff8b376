/*
 * Pairs a connection string with the options that describe its connection type.
 */
namespace Consumer.Common.Db
{
    public class DbConnectionSource
    {
        public string ConnectionString { get; set; }
        public IDbConnectionOptions ConnectionOptions { get; set; }
    }
}
