/*
 * Holds the Firebird build versions 2.5.9 and 4.0.2; each read returns a new Version object.
 */
using System;

namespace Consumer.Db.Firebird
{
    public static class FbBuildVersions
    {
        public static Version V259 { get { return new Version(2,5,9); } }
        public static Version V402 { get { return new Version(4,0,2); } }
    }
}
