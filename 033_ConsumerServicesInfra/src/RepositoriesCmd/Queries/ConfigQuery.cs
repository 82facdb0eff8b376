/*
 * Builds Firebird SQL text for the CONFIG table: a select that reads CODIGOCLIENTEGESTOR and
 * VERSAO, and an update that sets IMPORTARPRODUTO. Neither statement has a where clause, so both
 * read or change every CONFIG row.
 */
using Consumer.Abstractions.Data.Sql;
using Consumer.CommonObjects;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using FirebirdSql.Data.FirebirdClient;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    internal class ConfigQuery
    {
        public static SqlExecData<ISqlCmdParam> CreateSelecao()
        {
            StringBuilder script = new StringBuilder();

            script.Append("select ");
            script.Append("  CODIGOCLIENTEGESTOR, VERSAO ");
            script.Append("from CONFIG ");

            return new SqlExecData<ISqlCmdParam>(script.ToString());
        }

        public static SqlExecData<FbParameter> CreateUpdateImportarProduto(bool valor)
        {
            var script = new StringBuilder();

            script.Append("update CONFIG set ");
            script.Append("  IMPORTARPRODUTO = @ImportarProduto ");

            // The bool is stored as an OpcoesSN value, not a database boolean, and is bound by
            // name to @ImportarProduto.
            var valorStr = valor ? OpcoesSN.Sim : OpcoesSN.Nao;
            var parImportarProduto = new FbParameter("@ImportarProduto", valorStr);

            return new SqlExecData<FbParameter>(script.ToString())
            {
                Parameters = { parImportarProduto }
            };
        }
    }
}
