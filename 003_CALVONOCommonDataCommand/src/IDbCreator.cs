/*
 * Contract for creating connections, commands and named parameters for the connection string it
 * holds, returning only System.Data interfaces.
 */
using System.Data;

namespace CALVONO.Common.Data.Command
{
    public interface IDbCreator
    {
        string ConnectionString { get; set; }
        IDbConnection CreateConnection();
        IDbCommand CreateCommand();        
        IDbCommand CreateCommand(string cmdText);
        IDbDataParameter CreateParameter(string name, object value);
        IDbDataParameter CreateParameter<T>(string name, T value);
    }
}
