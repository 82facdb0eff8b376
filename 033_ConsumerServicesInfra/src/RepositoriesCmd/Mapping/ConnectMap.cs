/*
 * Row mappers for connection queries: one returns the DatabaseId column as text, the other builds
 * a PendenciaSincronizacaoInfo from a table name and its pending count.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.ConnectCmd;
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class ConnectMap
    {
        public static string MapToDbID(IDataReader reader)
        {
            // A NULL DatabaseId arrives as DBNull, whose ToString gives an empty string, not null.
            return reader["DatabaseId"].ToString();
        }

        public static PendenciaSincronizacaoInfo MapToPendenciaSincronizacao(IDataReader reader)
        {
            var info = new PendenciaSincronizacaoInfo
            {
                Tabela = reader["Tabela"].ToString(),
                QuantidadePendente = Helper.ToInt32(reader["QuantidadePendente"])
            };

            return info;
        }
    }
}
