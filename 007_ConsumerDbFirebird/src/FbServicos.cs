/*
 * Holds the Windows service names of the default and FirebirdConsumer Firebird instances, used to
 * look up installed services.
 */
namespace Consumer.Db.Firebird
{
    public static class FbServicos
    {
        public static string Default { get { return "FirebirdServerDefaultInstance"; } }

        public static string Consumer { get { return "FirebirdServerFirebirdConsumer"; } }


    }
}
