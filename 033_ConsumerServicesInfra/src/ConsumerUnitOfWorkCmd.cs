/*
 * Gives lazy, cached access to fourteen command repositories that all run on the connection the
 * base unit of work builds from a connection string. Each property creates its repository on first
 * read, passing the base `Connection` value at that moment, and returns the same instance
 * afterwards. The connection string and transaction flag are forwarded to the base class through
 * explicit interface members. Nothing is created up front, so a repository that is never read
 * costs nothing and never touches `Connection`.
 */
using System.Data.Common;

using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.Services;

using CALVONO.Common.Data.Command.Patterns.V2;

using Consumer.Services.Infra.RepositoriesCmd;

namespace Consumer.Services.Infra
{
    /// <summary>
    /// `TConnection` must be a `DbConnection` with a public parameterless constructor, such as
    /// `FbConnection` in `UnitOptions`, because the base unit of work is generic over it.
    /// </summary>
    public class ConsumerUnitOfWorkCmd<TConnection> : CmdUnitOfWork<TConnection>, IConsumerCmdUnitOfWork where TConnection : DbConnection, new()
    {
        /// <summary>
        /// Backing fields for the lazy properties below. Each stays null until its property is
        /// first read and is never reset, so one instance lives as long as this unit of work.
        /// </summary>
        private IClearCmdRepository repClear;
        private IConfigCmdRepository repConfig;
        private IConnectCmdRepository repConnectConfig;
        private IConsolidadoCmdRepository repConsolidado;
        private IContatoCmdRepository repContato;
        private ICrmCampanhaClienteCmdRepository repCrmCampanhaClienteCmd;
        private ICrmCmdRepository repCrmCmd;
        private IDbCmdRepository repDbCmd;
        private IDHCmdRepository redDH;
        private IMeldaNiaGuidCmdRepository repMeldaNiaGuidCmd;
        private IOrderIntegrationCmdRepository repOrderIntegrationCmd;
        private IPedidoCmdRepository repPedidoCmd;
        private IPedidoItemCmdRepository repPedidoItemCmd;
        private IVendaCmdRepository repVendaCmd;

        /// <summary>
        /// Only the connection string is taken here. Connection setup is left to the base class and
        /// no repository is built yet.
        /// </summary>
        public ConsumerUnitOfWorkCmd(string connectionString)
            : base(connectionString)
        {

        }

        /// <summary>
        /// Pattern shared by every property below: on the first read the field is null, so a
        /// repository is created around `Connection` and stored. Later reads return that stored
        /// instance, so state held in the repository carries over between calls.
        /// </summary>
        public IClearCmdRepository ClearCmd
        {
            get
            {
                if (repClear == null)
                {
                    repClear = new ClearCmdRepository(Connection);
                }
                return repClear;
            }
        }

        public IConfigCmdRepository ConfigCmd
        {
            get
            {
                if (repConfig == null)
                {
                    repConfig = new ConfigCmdRepository(Connection);
                }
                return repConfig;
            }
        }

        public IConnectCmdRepository ConnectCmd
        {
            get
            {
                if (repConnectConfig == null)
                {
                    repConnectConfig = new ConnectCmdRepository(Connection);
                }
                return repConnectConfig;
            }
        }

        public IConsolidadoCmdRepository ConsolidadoCmd
        {
            get
            {
                if (repConsolidado == null)
                {
                    repConsolidado = new ConsolidadoCmdRepository(Connection);
                }
                return repConsolidado;
            }
        }

        public IContatoCmdRepository ContatoCmd
        {
            get
            {
                if (repContato == null)
                {
                    repContato = new ContatoCmdRepository(Connection);
                }
                return repContato;
            }
        }

        public ICrmCampanhaClienteCmdRepository CrmCampanhaClienteCmd
        {
            get
            {
                if (repCrmCampanhaClienteCmd == null)
                {
                    repCrmCampanhaClienteCmd = new CrmCampanhaClienteCmdRepository(Connection);
                }
                return repCrmCampanhaClienteCmd;
            }
        }

        public ICrmCmdRepository CrmCmd
        {
            get
            {
                if (repCrmCmd == null)
                {
                    repCrmCmd = new CrmCmdRepository(Connection);
                }
                return repCrmCmd;
            }
        }

        public IDbCmdRepository DbCmd
        {
            get
            {
                if (repDbCmd == null)
                {
                    repDbCmd = new DbCmdRepository(Connection);
                }
                return repDbCmd;
            }
        }

        /// <summary>
        /// Exposed as `DeliveryHub` but backed by the field `redDH`. It follows the same lazy
        /// pattern as the other properties.
        /// </summary>
        public IDHCmdRepository DeliveryHub
        {
            get
            {
                if (redDH == null)
                {
                    redDH = new DHCmdRepository(Connection);
                }
                return redDH;
            }
        }

        public IMeldaNiaGuidCmdRepository MeldaNiaGuidCmd
        {
            get
            {
                if (repMeldaNiaGuidCmd == null)
                {
                    repMeldaNiaGuidCmd = new MeldaNiaGuidCmdRepository(Connection);
                }
                return repMeldaNiaGuidCmd;
            }
        }

        public IOrderIntegrationCmdRepository OrderIntegrationCmd
        {
            get
            {
                if (repOrderIntegrationCmd == null)
                {
                    repOrderIntegrationCmd = new OrderIntegrationCmdRepository(Connection);
                }
                return repOrderIntegrationCmd;
            }
        }

        public IPedidoCmdRepository PedidoCmd
        {
            get
            {
                if (repPedidoCmd == null)
                {
                    repPedidoCmd = new PedidoCmdRepository(Connection);
                }
                return repPedidoCmd;
            }
        }

        public IPedidoItemCmdRepository PedidoItemCmd
        {
            get
            {
                if (repPedidoItemCmd == null)
                {
                    repPedidoItemCmd = new PedidoItemCmdRepository(Connection);
                }
                return repPedidoItemCmd;
            }
        }

        public IVendaCmdRepository VendaCmd
        {
            get
            {
                if (repVendaCmd == null)
                {
                    repVendaCmd = new VendaCmdRepository(Connection);
                }
                return repVendaCmd;
            }
        }

        /// <summary>
        /// Explicit implementation, so `ConnectionString` is reachable through
        /// `IConsumerCmdUnitOfWork` and simply returns the base class value.
        /// </summary>
        string IConsumerCmdUnitOfWork.ConnectionString => base.ConnectionString;

        /// <summary>
        /// Explicit implementation of `TransactionExists` for the V2 `IUnitOfWork` contract,
        /// forwarding to the base class flag.
        /// </summary>
        bool Abstractions.Data.V2.IUnitOfWork.TransactionExists => base.TransactionExists;
    }
}
