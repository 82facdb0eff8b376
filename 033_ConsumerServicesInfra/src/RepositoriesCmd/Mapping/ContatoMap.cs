/*
 * Reads CODIGO from a row as a nullable int, giving null when the column is NULL instead of
 * converting it.
 */
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class ContatoMap
    {
        public static int? MapProximoCodigo(IDataReader reader)
        {
            int? codigo = default;

            if (reader["CODIGO"] != System.DBNull.Value)
            {
                codigo = Helper.ToInt32(reader["CODIGO"]);
            }

            return codigo;
        }
    }
}
