
/*
 * Data holders for a Firebird server location, its service status, an environment combining
 * instance, settings and status, and a connection string tied to that environment.
 */
namespace Consumer.Db.Firebird.FireBirdv2
{
    public class ServerConfigInfo
    {
        public string PathServer { get; set; }
        public string ServerName { get; set; }
    }
    
    public class FbServiceStatus
    {
        public bool IsFirebirdServerAlready { get; set; }
        public bool IsFirebirdServiceExistis { get; set; }
        public bool IsFirebirdServiceRuning { get; set; }
    }

    public class FbEnvironment
    {
        public FbInstance Instance { get; set; }

        public FbSettings Settings { get; set; }

        public FbServiceStatus Status { get; set; }

        /// <summary>
        /// Status always starts non-null; Instance and Settings start null.
        /// </summary>
        public FbEnvironment()
        {
            Status = new FbServiceStatus();
        }

        /// <summary>
        /// The copy is shallow, so the clone shares Instance, Settings and Status with the
        /// original, and changing a flag on one is visible on both.
        /// </summary>
        public FbEnvironment Clone()
        {
            return (FbEnvironment)MemberwiseClone();
        }
    }
    
    public class FbConnectionInfo
    {
        public FbEnvironment Environment { get; set; }

        public string ConnectionString { get; set; }
    }
}
