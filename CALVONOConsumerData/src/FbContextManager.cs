using System.Data;
using System.Data.Entity;
using CALVONO.Common.Data.EF;
using FirebirdSql.Data.FirebirdClient;

namespace CALVONO.Consumer.Data
{
    /// <summary>
    /// Reabre a conexão Firebird de um contexto: descarta a do pool e abre uma nova.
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
