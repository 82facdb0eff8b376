/*
 * Options that carry the connection type a connection source holds.
 */
namespace Consumer.Common.Db
{
    public interface IDbConnectionOptions
    {
        ConnectionTypes ConnectionType { get; set; }
    }
}
