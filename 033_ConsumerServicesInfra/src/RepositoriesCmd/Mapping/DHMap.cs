/*
 * Maps provider rows to ProviderIdInfo, narrowing ID to a short, and reads a single VALOR column
 * as a string that may be null.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.DHCmd;
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class DHMap
    {
        public static ProviderIdInfo MapToProviderIdInfo(IDataReader reader)
        {
            return new ProviderIdInfo
            {
                Id = Helper.ToInt16(reader["ID"]),
                Name = reader["NAME"].ToString(),
            };
        }

        public static string MapToString(IDataReader reader)
        {
            return Helper.ToStringOrNull(reader["VALOR"]);
        }
    }
}
