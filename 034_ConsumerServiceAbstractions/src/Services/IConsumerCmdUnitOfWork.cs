/*
 * Groups fourteen command repositories under one IUnitOfWork and exposes its connection string.
 * Six of them do not extend IRepository: Clear, CrmCampanhaCliente, DeliveryHub, Db, MeldaNiaGuid
 * and OrderIntegration.
 */
using Consumer.Abstractions.Data.V2;
using Consumer.ServiceAbstractions.RepositoriesCmd;

namespace Consumer.ServiceAbstractions.Services
{
    public interface IConsumerCmdUnitOfWork : IUnitOfWork
    {
        string ConnectionString { get; }

        IClearCmdRepository ClearCmd { get; }

        IConfigCmdRepository ConfigCmd { get; }

        IConnectCmdRepository ConnectCmd { get; }

        IConsolidadoCmdRepository ConsolidadoCmd { get; }

        IContatoCmdRepository ContatoCmd { get; }

        ICrmCampanhaClienteCmdRepository CrmCampanhaClienteCmd { get; }

        ICrmCmdRepository CrmCmd { get; }

        IDbCmdRepository DbCmd { get; }

        /// <summary>
        /// Named DeliveryHub, although its type is IDHCmdRepository.
        /// </summary>
        IDHCmdRepository DeliveryHub { get; }

        IMeldaNiaGuidCmdRepository MeldaNiaGuidCmd { get; }

        IOrderIntegrationCmdRepository OrderIntegrationCmd { get; }

        IPedidoCmdRepository PedidoCmd { get; }

        IPedidoItemCmdRepository PedidoItemCmd { get; }

        IVendaCmdRepository VendaCmd { get; }
    }
}
