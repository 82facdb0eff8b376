/*
 * Holds the character-set names ISO8859_1 and utf8 for Firebird connections.
 */
namespace Consumer.Db.Firebird
{
    public static class FbCharSets
    {
        public static string Iso { get { return "ISO8859_1"; } }

        public static string Utf8 { get { return "utf8"; } }

    }
}
