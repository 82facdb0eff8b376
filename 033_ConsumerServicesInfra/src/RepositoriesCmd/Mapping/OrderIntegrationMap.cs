/*
 * Maps a row to a ProviderInfo whose only set property is ProviderID, read from PROVIDERID and
 * narrowed to Int16.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.OrderIntegrationCmd;
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class OrderIntegrationMap
    {
        public static ProviderInfo MapToProviderInfo(IDataReader reader)
        {
            return new ProviderInfo
            {
                ProviderID = Helper.ToInt16(reader["PROVIDERID"]),
            };
        }
    }
}
