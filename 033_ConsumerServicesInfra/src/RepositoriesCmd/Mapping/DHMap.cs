using Consumer.ServiceAbstractions.RepositoriesCmd.DHCmd;
using System.Data;
using static CALVONO.Common.Helper;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class DHMap
    {
        /// <summary>
        /// ID is read as a 16-bit integer, matching ProviderInfo.
        /// </summary>
        public static ProviderIdInfo MapToProviderIdInfo(IDataReader reader)
        {
            return new ProviderIdInfo
            {
                Id = ToInt16(reader["ID"]),
                Name = reader["NAME"].ToString(),
            };
        }

        /// <summary>
        /// Returns null when VALOR is DBNull, unlike the ToString calls used elsewhere.
        /// </summary>
        public static string MapToString(IDataReader reader)
        {
            return ToStringOrNull(reader["VALOR"]);
        }
    }
}
