/*
 * Holds the Firebird major.minor versions 2.5 and 4.0; each read returns a new Version.
 */
using System;

namespace Consumer.Db.Firebird
{
    public static class FbVersions
    {
        public static Version V25 { get { return new Version("2.5"); } }
        public static Version V40 { get { return new Version("4.0"); } }
    }
}
