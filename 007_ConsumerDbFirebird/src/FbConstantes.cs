/*
 * Central connection constants: the database file name, the SYSDBA user, the passwords for each
 * instance, the ports and the ADO.NET provider name. Port 3050 pairs with FbPass for the default
 * instance, and port 3059 pairs with FbPassFirebirdConsumer for the FirebirdConsumer instance, as
 * FbConnectionHelper combines them.
 */
namespace Consumer.Db.Firebird
{
    public class FbConstantes
    {
        public static string Database { get { return "CONSUMER.FDB"; } }
        public static string FbUser { get { return "sysdba"; } }
        // ISC_PASSWORD (the Firebird tools' setting) names another SYSDBA password; without it the product's own.
        public static string FbPass { get { return System.Environment.GetEnvironmentVariable("ISC_PASSWORD") ?? "masterkey"; } }
        
        public static string FbPassModificado { get { return "<MODIFIED_PASSWORD>"; } }

        public static string FbPassFirebirdConsumer { get { return "<INSTANCE_PASSWORD>"; } }
        
        public static int PortaFirebirdDefault { get { return 3050; } }
        
        public static int PortaFirebirdConsumer { get { return 3059; } }
        public static string ProviderName { get { return "FirebirdSql.Data.FirebirdClient"; } }
    }
}
