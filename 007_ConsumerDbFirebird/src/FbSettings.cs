/*
 * Connection settings for one Firebird server: host, database name, credentials, pooling flag,
 * port, and the server-side folder that holds the database file.
 */
namespace Consumer.Db.Firebird
{
    public class FbSettings
    {
        public string NomeServer { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool UsePool { get; set; }
        public string PathServer { get; set; }
        public int Port { get; set; }
    }
}
