/*
 * Yields "Pooling=false;" when pooling is off and an empty string otherwise, for appending to a
 * connection string.
 */
namespace Consumer.Db.Firebird
{
    public static class FbExtensions
    {
        public static string GetFbPool(this FbSettings self)
        {
            var fbpool = "";
            if (!self.UsePool) fbpool = "Pooling=false;";
            return fbpool;
        }
    }
}
