/*
 * String-keyed IFOODPEDIDOEVENTO contract that lists the events matching a referencia string.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IIFoodPedidoEventoRepository : ICrudRepository<IFOODPEDIDOEVENTO, string>
    {
        IEnumerable<IFOODPEDIDOEVENTO> Listar(string referencia);
    }
}
