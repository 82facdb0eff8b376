/*
 * Loads the whole COZINHAS table, sorted by DESCRICAO, into a disconnected DataTable, opening a
 * new Firebird connection on each call.
 */
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace CALVONO.Consumer.Data.DbClient
{
    public class clsCozinhas
    {
        private readonly string connectionString;

        public clsCozinhas(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Cozinhas ativas com a configuração de impressão.
        /// </summary>
        public DataTable ListarTodosComImpressao()
        {
            var tabela = new DataTable();
            using (var conexao = new FbConnection(connectionString))
            using (var adapter = new FbDataAdapter("select * from COZINHAS order by DESCRICAO", conexao))
            {
                // Fill opens the closed connection itself and closes it afterwards; the using
                // blocks then dispose it, so the returned table keeps no connection.
                adapter.Fill(tabela);
            }
            return tabela;
        }
    }
}
