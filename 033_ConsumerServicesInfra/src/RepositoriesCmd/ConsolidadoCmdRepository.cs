using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.RepositoriesCmd.ConsolidadoCmd;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Repositório para ações do consolidado de novas compras.
    /// </summary>
    public class ConsolidadoCmdRepository
        : CmdRepositoryModel, IConsolidadoCmdRepository
    {
        /// <summary>
        /// <inheritdoc cref="CmdRepositoryModel(IDbConnection)"/>
        /// </summary>
        /// <param name="connection"><inheritdoc cref="CmdRepositoryModel(IDbConnection)" path="/param[@name='connection']"/></param>
        public ConsolidadoCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }


        /// <summary>
        /// Retorna a data do último pedido.
        /// </summary>
        /// <param name="codCliente">Código do cliente que comprou.</param>
        /// <returns>Retorna a data do último pedido.</returns>
        public DateTime? SelecionarDataUltimoPedido(int codCliente)
        {
            var cmd = ConsolidadoQuery.CreateSelecaoUltimoPedido(codCliente);
            // When the client has no orders, the empty list makes FirstOrDefault return null for
            // this DateTime?.
            var result = ExecutarSelectInterno(cmd, ConsolidadoMap.MapToDataUltimoPedido);
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Retorna o consolidado de um pedido.
        /// </summary>
        /// <param name="codCliente">Código do cliente que comprou.</param>
        /// <param name="inicioEm">Início da busca dos pedidos.</param>
        /// <returns>Retorna o consolidado de um pedido.</returns>
        public IEnumerable<InfoPedidoConsolidado> SelecionarConsolidadoPedido(int codCliente, DateTime inicioEm)
        {
            // inicioEm is the lower limit of the order search; the rows returned are whatever
            // ConsolidadoMap produces for each row of the consolidated query.
            var cmd = ConsolidadoQuery.CreateSelecaoConsolidadoPedido(codCliente, inicioEm);
            return ExecutarSelectInterno(cmd, ConsolidadoMap.MapToPedidoConsolidado);
        }
    }
}
