using System.Data;
using System.Data.Entity;
using CALVONO.Common.Data.EF;
using FirebirdSql.Data.FirebirdClient;

namespace CALVONO.Consumer.Data
{
    /// <summary>
    /// Renova a conexão Firebird de um contexto: fecha, descarta o pool da conexão que falhou e reabre.
    /// </summary>
    public class FbContextManager : IContextManager
    {
        public bool RefreshConnection<T>(T context) where T : DbContext
        {
            var conexao = context.Database.Connection;
            if (conexao.State != ConnectionState.Closed)
                conexao.Close();

            if (conexao is FbConnection fbConexao)
                FbConnection.ClearPool(fbConexao);

            conexao.Open();
            return conexao.State == ConnectionState.Open;
        }
    }
}
