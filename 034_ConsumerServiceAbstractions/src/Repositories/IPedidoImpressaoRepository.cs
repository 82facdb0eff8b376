/*
 * Int-keyed PEDIDOIMPRESSAO contract listing rows by order code, with a bool flag named
 * apenasPendentes.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPedidoImpressaoRepository : ICrudRepository<PEDIDOIMPRESSAO, int>
    {
        IEnumerable<PEDIDOIMPRESSAO> ListarPedido(int codPedido, bool apenasPendentes);
    }
}
