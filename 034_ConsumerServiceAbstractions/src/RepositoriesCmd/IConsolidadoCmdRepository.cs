/*
 * For one client code, reads a nullable last-order date, and reads a sequence of
 * InfoPedidoConsolidado rows from an inicioEm start date.
 */
using System;
using System.Collections.Generic;

using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IConsolidadoCmdRepository : IRepository
    {
        DateTime? SelecionarDataUltimoPedido(int codCliente);

        IEnumerable<ConsolidadoCmd.InfoPedidoConsolidado> SelecionarConsolidadoPedido(int codCliente, DateTime inicioEm);
    }
}
