/*
 * Contract for getting a connection source, either with default options or with options the caller
 * supplies, wrapped in a response.
 */
using Consumer.CommonObjects.Responses;

namespace Consumer.Common.Db
{
    public interface IDbConnectionBuilder
    {
        SingleResponse<DbConnectionSource> GetConnection();
        SingleResponse<DbConnectionSource> GetConnection(IDbConnectionOptions options);
    }
}
