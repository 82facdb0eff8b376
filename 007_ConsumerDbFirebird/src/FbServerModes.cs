/*
 * Holds the string names of the Firebird server modes, Classic and Super.
 */
namespace Consumer.Db.Firebird
{
    public static class FbServerModes
    {
        public static string Classic { get { return "Classic"; } }

        public static string Super { get { return "Super"; } }
    }
}
