/*
 * String-keyed IFOODPEDIDO contract returning the string keys that belong to one int order code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IIFoodPedidoRepository : ICrudRepository<IFOODPEDIDO, string>
    {
        IEnumerable<string> ListarCodigoPorPedido(int codPedido);
    }
}
