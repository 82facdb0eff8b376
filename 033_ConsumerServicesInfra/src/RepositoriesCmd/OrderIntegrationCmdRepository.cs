/*
 * Fetches the integration provider details linked to an order, by order code, through a query from
 * OrderIntegrationQuery. The alias shortens the namespace of the ProviderInfo type.
 */
using System.Data;
using System.Linq;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using OrderIntegrationCmd = Consumer.ServiceAbstractions.RepositoriesCmd.OrderIntegrationCmd;


namespace Consumer.Services.Infra.RepositoriesCmd
{
    public class OrderIntegrationCmdRepository
        : CmdRepositoryModel, IOrderIntegrationCmdRepository
    {
        public OrderIntegrationCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        public OrderIntegrationCmd.ProviderInfo SelecionarProviderInfo(int codPedido)
        {
            var sqlCmd = OrderIntegrationQuery.CreateSelecaoProviderInfoPedido(codPedido);
            // Returns the first mapped row, or null when the query finds no row for that order.
            return ExecutarSelectInterno(sqlCmd, OrderIntegrationMap.MapToProviderInfo)
                .FirstOrDefault();
        }
    }
}
